/*
 * Holds the app's fixed values as static fields, all in one place: font sizes, font family names,
 * database name strings and colours chosen per platform through Xamarin.Forms. It also holds web
 * addresses, user-facing text, metric event keys and small JSON type tags. Callers read each value
 * through the type name, and every field except the two integers near the end is readonly, set
 * once by its initializer when the type's static fields are initialized. Many text values are
 * composite format strings whose {n} placeholders must be filled with string.Format, using at
 * least as many arguments as the highest index plus one. Others are fixed labels whose square
 * brackets, vertical bars, escaped quotes, line breaks and non-ASCII symbols are literal
 * characters. The two integers are plain mutable statics, so an assignment anywhere is seen by all
 * code in the process.
 */
using System;
using Xamarin.Forms;

namespace ObdeTec
{
    /// <summary>
    /// Static class with no instance state: it cannot be instantiated or inherited. The fields are
    /// static readonly rather than const, so other assemblies read the current value at run time
    /// instead of having the literal built into them when they are compiled.
    /// </summary>
    public static class AppConstants
    {
        /// <summary>
        /// Font sizes as doubles in Xamarin.Forms size units. The money scale (58, 26, 22) is
        /// separate from the general scale (40, 24, 22, 17, 14), and the largest money size is
        /// bigger than the largest general size. Both medium sizes are 22 but are independent
        /// fields, so changing one leaves the other alone.
        /// </summary>
        public static readonly double TextMoneyXLarge = 58.0;
        public static readonly double TextMoneyLarge = 26.0;
        public static readonly double TextMoneyMedium = 22.0;
        public static readonly double TextXLarge = 40.0;
        public static readonly double TextLarge = 24.0;
        public static readonly double TextMedium = 22.0;
        public static readonly double TextSmallPlus = 17.0;
        public static readonly double TextSmall = 14.0;

        /// <summary>
        /// Font family names stored as plain strings and matched by name. Each value must equal,
        /// character for character and with the same case, the name under which the font is
        /// available, including the hyphenated weight suffix.
        /// </summary>
        public static readonly string FontRobotoLight = "Roboto-Light";
        public static readonly string FontRobotoBlack = "Roboto-Black";
        public static readonly string FontStagWebMedium = "StagWebJALVARIA-Medium";

        /// <summary>
        /// Two database name strings, each ending in a number followed by an underscore. They are
        /// plain values: nothing here appends to them or checks them, so any code that opens
        /// storage by one of these names reaches a different store once the text changes.
        /// </summary>
        public static readonly string BillReduceDBName = "ObdeTec_4_";
        public static readonly string ShopAndSaveDBName = "ShopAndSave_1_";


        /// <summary>
        /// Device.OnPlatform takes the iOS, Android and Windows Phone values in that order. Here
        /// all three are the same RGB triple, so the result does not depend on the platform.
        /// Components are integers from 0 to 255, so (65, 64, 66) is a dark, nearly neutral grey.
        /// </summary>
        public static readonly Color DarkGrayColor = Device.OnPlatform<Color>(Color.FromRgb(65, 64, 66), Color.FromRgb(65, 64, 66), Color.FromRgb(65, 64, 66));
        public static readonly Color LightGrayColor = Device.OnPlatform<Color>(Color.FromRgb(128, 130, 133), Color.FromRgb(128, 130, 133), Color.FromRgb(128, 130, 133));

        public static readonly Color BlueColor = Device.OnPlatform<Color>(Color.FromRgb(0, 101, 164), Color.FromRgb(0, 101, 164), Color.FromRgb(0, 101, 164));
        /// <summary>
        /// This colour differs by platform. The iOS argument has alpha 225 (225/255 ≈ 0.88, mostly
        /// opaque), while Android and Windows Phone use 127 (≈ 0.50, about half see-through), all
        /// over the same RGB as BlueColor. The choice is made once, when the static fields are
        /// initialized, from whatever platform Xamarin.Forms reports at that moment.
        /// </summary>
        public static readonly Color BlueColorTransparent = Device.OnPlatform<Color>(Color.FromRgba(0, 101, 164, 225), Color.FromRgba(0, 101, 164, 127),Color.FromRgba(0, 101, 164, 127));

        public static readonly Color RedColor = Device.OnPlatform<Color>(Color.FromRgb(229, 53, 65), Color.FromRgb(229, 53, 65),Color.FromRgb(229, 53, 65));
        /// <summary>
        /// Equal components give a neutral grey, and 229 out of 255 is about 90% of the way to
        /// white, the same on every platform.
        /// </summary>
        public static readonly Color SeperatorColor = Device.OnPlatform<Color>(Color.FromRgb(229, 229, 229), Color.FromRgb(229, 229, 229), Color.FromRgb(229, 229, 229));
        /// <summary>
        /// Uses named colours from Color rather than RGB triples. As with the colours above, the
        /// same value is passed for all three platforms, so OnPlatform returns it whatever the
        /// platform is.
        /// </summary>
        public static readonly Color GreenColor = Device.OnPlatform<Color>(Color.Green, Color.Green, Color.Green);
        public static readonly Color BarColor = Device.OnPlatform<Color>(Color.Silver, Color.Silver, Color.Silver);


        /// <summary>
        /// Web addresses stored as complete absolute strings. Nothing in this class joins, encodes
        /// or checks them, so each must be usable as it stands.
        /// </summary>
        public static readonly string TermsConditionsLink = "http://m.northwindwireless.example/apps/obdetec/terms-and-conditions.html";
        public static readonly string PrivacyStatementLink = "http://m.northwindwireless.example/apps/obdetec/privacy.html";
        public static readonly string SupportLink = "http://m.northwindwireless.example/support/index.html";
        public static readonly string FAQLink = "http://m.northwindwireless.example/apps/obdetec/faqs.html";
        /// <summary>
        /// PollFishTC and ShopSaveTC hold the identical address string, but they are separate
        /// fields, so editing one leaves the other unchanged.
        /// </summary>
        public static readonly string PollFishTC = "https://obdetec-content.example/html/pollfish.html";
        public static readonly string SwitchLink = "http://m.northwindwireless.example/whyswitch/index.html";
        public static readonly string MobileJALVARIALink = "http://m.northwindwireless.example";
        public static readonly string ShopSaveTC = "https://obdetec-content.example/html/pollfish.html";



        #region String Values

        //main 
        public static readonly string StrAppBarBack = "Back";

        //intro
        public static readonly string StrSavingsBoxText = "back";
        /// <summary>
        /// StrSavingsBoxText above is the lowercase word "back", a different value from
        /// StrAppBarBack and StrMoneyBack ("Back"). The default C# string equality is
        /// case-sensitive, so the two spellings never compare equal.
        /// </summary>
        public static readonly string StrAffiliateSavingsBoxText = "Off Northwind Wireless Bill";

        /// <summary>
        /// Contains the registered-trademark sign as a literal character, as do other strings here
        /// that carry trademark signs, typographic quotes or the ellipsis character. The source
        /// must stay in an encoding that keeps these characters, or the displayed text changes.
        /// </summary>
        public static readonly string StrIntro1 = "ObdeTec allows you to reduce your Northwind Wireless® Bill";
        public static readonly string StrIntro2 = "On the home screen of the app you can see your savings and access ways to reduce your bill.";
        /// <summary>
        /// Composite format string in which string.Format fills {0} with the monthly amount text:
        /// "$5.00" gives "Reduce your bill by $5.00 per month...". Calling Format with no argument
        /// throws FormatException.
        /// </summary>
        public static readonly string StrIntro3 = "Reduce your bill by {0} per month with Simple Save by allowing ads and interesting content to appear on your screen each time you start to use your phone.";
        /// <summary>
        /// Ends with a single ellipsis character (…), not three periods. The text of StrIntro5
        /// begins with "or", continuing this sentence.
        /// </summary>
        public static readonly string StrIntro4 = "You can swipe anywhere to open your phone…";
        /// <summary>
        /// The \" escapes put literal double quotes around Learn More inside the value.
        /// </summary>
        public static readonly string StrIntro5 = "or click \"Learn More\" to view more about what you see on the screen.";

        /// <summary>
        /// The % after {0} is a literal percent sign because it sits outside the braces, so
        /// Format(StrIntro6, 2) yields "...by 2% of your ... purchase!". The number gets its
        /// default formatting here, unlike the 0.# rounding used in StrAffiliateOffersHelp and
        /// StrAffliateTip.
        /// </summary>
        public static readonly string StrIntro6 = "Save more with Shop & Save. Lower your Northwind Wireless Bill by {0}% of your Groupon purchase!";
        public static readonly string StrIntro7 = "Your savings will be applied to your bill on the payout date (click your payout date to learn more).";


        //dashboard
        public static readonly string StrGetStarted = "Get Started";
        public static readonly string StrObdeTec = "ObdeTec™";

        public static readonly string StrSwipeAndSave = "Simple Save";
        /// <summary>
        /// The value ends with several trailing spaces that belong to the string. They count toward
        /// its length and in any equality test, and trimming them changes both.
        /// </summary>
        public static readonly string StrWatchAndSave = "Watch & Save        ";
        public static readonly string StrAnswerAndSave = "Answer & Save";
        public static readonly string StrShopAndSave = "Shop & Save";

        /// <summary>
        /// StrRedMeans and StrGreenMeans take the same single {0} argument and differ only by the
        /// word "not", so one argument list serves both.
        /// </summary>
        public static readonly string StrRedMeans = "You're not on pace to save {0}.";
        public static readonly string StrGreenMeans = "You're on pace to save {0}.";
        /// <summary>
        /// The placeholders appear out of order, with {1} first in the text, but arguments are
        /// still matched by index. Format(StrYouWillEarnFromNextCycle, "$5.00", dateText) prints
        /// dateText at the start and "$5.00" later, so callers pass the amount first and the date
        /// second even though the sentence reads the other way.
        /// </summary>
        public static readonly string StrYouWillEarnFromNextCycle = "On {1} your swipes will begin counting toward your {0} Simple Save bill reduction.";

        /// <summary>
        /// Here {0} is a swipe count, not an amount: passing 200 gives "Congratulations! You've
        /// reached 200 swipes."
        /// </summary>
        public static readonly string StrYouDidIt = "Congratulations! You've reached {0} swipes. Keep Simple Save turned on to receive your bill reduction.";
        public static readonly string StrKeepSaving = "Keep Saving";
        public static readonly string StrStopSaving = "Stop Saving";
        /// <summary>
        /// {0} is followed by a literal "/mo." so the caller passes only the amount text; "$5.00"
        /// becomes "$5.00/mo.".
        /// </summary>
        public static readonly string StrYouCanSave = "Turn Simple Save back on to start saving {0}/mo.";

        /// <summary>
        /// Only one placeholder is used. Extra arguments passed to string.Format are ignored
        /// without error, while a missing one throws.
        /// </summary>
        public static readonly string StrSwipesZero = "Every time you wake up your phone, your progress will be captured on the bar above. Green means you are on pace to save {0}.";
        /// <summary>
        /// The square brackets and escaped quotes are literal characters. string.Format treats only
        /// braces as special, so bracketed spans pass through unchanged whether or not the string
        /// is formatted.
        /// </summary>
        public static readonly string StrLearnMoreSimpleSave = "Learn about \"[Simple Save]\"";

        /// <summary>
        /// Uses {0} twice and {1} once, and Format replaces every occurrence of an index.
        /// Format(StrThroughtoutDay, 200, "$5.00") puts 200 in both swipe-count spots and "$5.00"
        /// as the reduction, so the two arguments must come in that order.
        /// </summary>
        public static readonly string StrThroughtoutDay = "When your screen goes dark and you push a button to wake it up, you will see featured content on your screen. You can swipe anywhere on the screen to use your phone as you normally would, or click the \"Learn More\" button. As long as you keep Simple Save turned on and have {0} total swipes before your payout date, you will receive a {1} bill reduction. Swiping the screen or clicking \"Learn More\" both count towards your total swipes. You can track your progress toward {0} swipes on the Simple Save page.";

        /// <summary>
        /// {0} ends the button label, so the amount text is appended after "Start Saving ".
        /// </summary>
        public static readonly string StrStartSaving = "Start Saving {0}";
        public static readonly string StrShowMeHow = "[Show me how this works]";
        //educational
        public static readonly string StrProgressBar = "Progress Bar";
        public static readonly string StrLearnMoreMessage = "When you click \"Learn More\" you'll be taken to additional information about the content on your screen.";


        public static readonly string StrUnavailable = "Unavailable";
        public static readonly string StrLearnMore = "Learn more";
        public static readonly string StrClickLearnMore = "Click the \"Learn more\" button to  link to additional information about the content on your screen";
        public static readonly string StrSwipeInAnyDirection = "Swipe in any direction to open your phone.";

        public static readonly string StrSelectPromotion = "Tap below to start reducing your bill.";
        public static readonly string StrYourSavings = "Your Savings:";
        /// <summary>
        /// {0} takes the monthly amount, and the escaped quotes around first screen are literal.
        /// </summary>
        public static readonly string StrUnlockAndSave = "Save {0}/month with \"first screen\" ads.";
        public static readonly string StrWatchCommericals = "Watch short commercials & save";

        public static readonly string StrShopSaveSubText = "Save each time you shop";

        /// <summary>
        /// {0} comes before the word "payout", so a date text d produces "d payout".
        /// </summary>
        public static readonly string StrPayout = "{0} payout";
        public static readonly string StrPayoutDate = "Payout Date";
        public static readonly string StrPendingCredits = "Pending credits";
        /// <summary>
        /// Two placeholders: {0} is the start of the earning window and {1} its end, and {1}
        /// appears a second time as the bill-cycle cut-off. Formatting with fewer than two
        /// arguments throws FormatException.
        /// </summary>
        public static readonly string StrSavingsEarnedFrom = "Any savings between {0} and {1} will be applied to your first bill with a bill cycle end date after {1}.";

        public static readonly string StrCompleteSurvey = "Complete brief surveys & save";
        public static readonly string StrNotAvailable = "Not Available";

        //support
        public static readonly string StrAbout = "App Info";
        public static readonly string StrPrivacyPolicy = "Privacy Policy";
        public static readonly string StrReadPrivacyPolicy = "Read the ObdeTec Privacy Policy";
        public static readonly string StrTermsAndConditions = "Terms & Conditions";
        public static readonly string StrReadTermsAndConditions = "Read the ObdeTec Terms & Conditions";

        public static readonly string StrSupport = "Support";
        public static readonly string StrContactSupportTeam = "Contact the Northwind Wireless Support team";
        public static readonly string StrFAQ = "FAQs";
        public static readonly string StrFrequentlyAskedQuestions = "Frequently Asked Questions";
        public static readonly string StrAppVersion = "App Version";

        //reward
        public static readonly string StrViewYouSavings = "View your savings";

        //how to save
        public static readonly string StrHowToSave = "How to Save";
        public static readonly string StrHowItWorks = "How ObdeTec works";


        //settings
        public static readonly string StrSettings = "Settings";
        public static readonly string StrGoogleSettings = "Google Settings";
        public static readonly string StrObdeTecSettings = "View App Settings";
        public static readonly string StrOptingOut = "Opting Out";
        public static readonly string StrReadOptingOutPolicy = "Read the ObdeTec Opting Out policy";
        public static readonly string StrUpdateProfile = "Update Profile";
        public static readonly string StrUpdateProfileDetails = "Resubmit your profile answers";

        // Opting Out
        public static readonly string StrOptingOutBody = "ObdeTec and its third parties collect and use the information identified in the Privacy Policy to serve you interest-based ads and other content, based on your inferred interests, preferences and location.  This is described in detail in the [ObdeTec Privacy Policy].\n\nWe understand that, at a future date, you may no longer want to have this information collected and used to receive interest-based ads or content on ObdeTec or to have your device’s precise location data collected. Without this information, we won’t be able to provide you with enough interesting or relevant content on ObdeTec, which means you will not have a meaningful opportunity to earn credits.\n\nTherefore, you must un-install and stop using ObdeTec from your mobile device in order to opt out of allowing the future collection, use and transfer of your behavioral information or the device’s precise location information.";

        // Swipe Untill Restart
        public static readonly string StrEnableSwipeAndSaveOutsideTime = "You've turned Simple Save back on! Your swipes will begin counting toward your {0} bill reduction on {1}.";
        /// <summary>
        /// {0} is the amount and {1} the restart date. The \n puts the date on its own line, and
        /// the two spaces after the first sentence are literal.
        /// </summary>
        public static readonly string StrDisabledSwipeAndSave = "You've disabled Simple Save.  You won’t receive a {0} bill reduction this month.  Turn Simple Save back on to start saving again on \n{1}.";
        /// <summary>
        /// Unlike StrEnableSwipeAndSaveOutsideTime above, this message takes only a date in {0} and
        /// no amount, so it is formatted with one argument.
        /// </summary>
        public static readonly string StrEnableSwipeAndSaveWithinTime = "You've turned Simple Save back on! If you turn Simple Save off again before {0}, you will not receive a Simple Save bill reduction.";

        // Swipe Alert
        public static readonly string StrSwipeAlertTitle = "Warning";
        /// <summary>
        /// {0} is the amount at stake. The matching title text is StrSwipeAlertTitle above.
        /// </summary>
        public static readonly string StrSwipeAlertBody = "If you turn off Simple Save, you will no longer be eligible to receive the {0} bill reduction.";


        // SwipeAndSaveSettings
        public static readonly string StrSimpleSaveSettings = "Simple Save Settings";

        public static readonly string StrSimpleSaveDetail = "Save {0}/mo with \"Simple Save\" first screen ads.";
        public static readonly string StrDisplayWeather = "Display Weather";
        /// <summary>
        /// The \r\n splits the detail into two lines: the setting's description, then the location
        /// requirement.
        /// </summary>
        public static readonly string StrDisplayWeatherDetail = "Display weather on Simple Save lock screen\r\nDevice location must be turned on.";

        public static readonly string StrDisplayClock = "Display Clock";
        public static readonly string StrDisplayClockDetail = "Display clock on Simple Save lock screen.";

        public static readonly string StrContentSettings = "Content Settings";
        public static readonly string StrContentSettingsDetail = "Select from a list of available content feeds.";

        public static readonly string StrMobileData = "Mobile Data";
        public static readonly string StrMobileDataDetail = "Allow \"Watch & Save\" videos to play over mobile data connection.";

        /// <summary>
        /// Begins with \r\n so that, when appended after other text, it starts on a new line. The
        /// bracketed service name is literal text.
        /// </summary>
        public static readonly string StrWeatherProvidedBy = "\r\nWeather provided by [openweathermap.org]";

        //Content Setting
        public static readonly string StrContentSettingsPageHeader = "Select Simple Save Content Settings.";
        /// <summary>
        /// Text only: this class does not enforce the at-least-one-feed rule it describes.
        /// StrContentError and StrContentBody further down carry the matching error wording.
        /// </summary>
        public static readonly string StrContentSettingsPageDetail = "Set preferences for which content feeds you want to be displayed on your first screen. You must have at least one content feed selected to use Simple Save.";


        public static readonly string StrSports = "Sports";
        public static readonly string StrEntertainment = "Entertainment";
        public static readonly string StrLifestyle = "Lifestyle";
        public static readonly string StrFinance = "Finance";

        //term and conditions page
        public static readonly string StrTermsAndConditionsPageTitle = "Legal and Privacy Information";
        /// <summary>
        /// Spelled with "and", unlike StrTermsAndConditions and StrShopSaveTermsConditions, which
        /// use "&amp;". These are distinct values.
        /// </summary>
        public static readonly string StrTermsAndConditionsTitle = "Terms and Conditions";

        /// <summary>
        /// The initializer continues on the next source line but is a single literal. The curly
        /// apostrophe and the trademark sign are literal characters.
        /// </summary>
        public static readonly string StrTermsAndConditionsBody =
                "Before using ObdeTec™, please read the application’s [Terms and Conditions].";
        

        /// <summary>
        /// Same text as StrPrivacyPolicy, held in a separate field.
        /// </summary>
        public static readonly string StrPrivacyPolicyTitle = "Privacy Policy";
        public static readonly string StrPrivacyPolicyBody =
                "Before using ObdeTec, please read the application’s [Privacy Policy].";

        public static readonly string StrInterestBasedAdvertTitle = "Interest-Based Ads";
        /// <summary>
        /// The vertical bars around "not" are literal characters, like the square brackets
        /// elsewhere. The paragraph has no braces, so it can be shown as is or passed through
        /// Format unchanged.
        /// </summary>
        public static readonly string StrInterestBasedAdvertBody =
                "This application collects and shares information about you and your device (including your device’s advertising ID) to allow JALVARIA Services, LLC and third parties to provide you with interest-based (or targeted) ads and content on ObdeTec.  If you do not consent to this information being collected and shared for this purpose, you may “opt out” by |not| clicking on “Accept All” below, and then you must un-install this application from your device.";

        public static readonly string StrLocationInformationTitle = "Location Information";
        public static readonly string StrLocationInformationBody =
                "This application collects and shares your device’s precise location information to allow JALVARIA Services and third parties to provide you with interest-based (or targeted) ads and content on ObdeTec.  If you do not consent to your device’s precise location information being collected and shared for this purpose, you may “opt out” by |not| clicking on “Accept All” below, and then you must un-install this application from your device.";

        /// <summary>
        /// The typographic quotes “ ” around Accept All are different characters from the straight
        /// \" quotes used in other strings, so a search with straight quotes does not match them.
        /// </summary>
        public static readonly string StrNotAgree = "If you do not agree, do not click “Accept All” below and you must un-install the application from your device.";

        public static readonly string StrUnderstandTC = "I have read, understand and consent to the above disclosures, and agree to the Terms and Conditions and the Privacy Policy.";

        public static readonly string StrAcceptTC = "Accept All";

        // Watch An Save
        public static readonly string StrWatchAndSaveBlurb = "Watch a commercial.\nReduce your Northwind Wireless bill.\nIt's that easy!\n\nYou will reduce your bill by {0} for each short commercial you watch.";
        public static readonly string StrYouSaved = "You've saved";
        public static readonly string StrWatchCommerical = "Watch Commercial";
        /// <summary>
        /// Each \n starts a new line, giving three lines: Tap, "Watch Commercial", and to start
        /// saving!
        /// </summary>
        public static readonly string StrClickWatchComm = "Tap\n\"Watch Commercial\"\nto start saving!";
        /// <summary>
        /// Ends with a space, so text appended right after it, such as "$0.25", reads "you earned
        /// $0.25". StrYouSaved and StrThisCycleWatch, like this one, carry no placeholders.
        /// </summary>
        public static readonly string StrThanksForWatching = "Thanks for watching, you earned ";
        public static readonly string StrWhatDidYouThink = "What did you think of the ad?";
        public static readonly string StrThisCycleWatch = "with Watch & Save this month";
        public static readonly string StrNoVideoAvailable = "No videos available";
        // Survey and Save
        public static readonly string StrSurveyAndSaveBlurb = "Take a short survey.\nReduce your Northwind Wireless bill.\nIt's that easy!";
        /// <summary>
        /// {0} is the per-survey amount. If the string is shown without formatting, the braces
        /// appear literally.
        /// </summary>
        public static readonly string StrSurveyAndSaveBlurbWithValue = "You reduce your bill by {0} if you qualify for and complete the available survey.";
        public static readonly string StrEarnEverySurvey = "Tap\n\"Take Survey\"\nto start saving!";
        /// <summary>
        /// Ends with a space, and StrThanksForCompleting_2 starts with one, so the pair wraps an
        /// amount: _1 + "$1.00" + _2 gives "Thanks for completing the survey, you earned $1.00 off
        /// your next bill."
        /// </summary>
        public static readonly string StrThanksForCompleting_1 = "Thanks for completing the survey, you earned ";
        public static readonly string StrThanksForCompleting_2 = " off your next bill.";
        /// <summary>
        /// The \n after "with" splits the label across two lines.
        /// </summary>
        public static readonly string StrThisCycleAnswer = "with\nAnswer & Save this month";
        /// <summary>
        /// Holds the same text as StrAnswerAndSave. The two are independent fields, so a change to
        /// one is not reflected in the other.
        /// </summary>
        public static readonly string StrDoNotQualifyHeader = "Answer & Save";
        public static readonly string StrDoNotQualifyBody = "Unfortunately, you did not qualify for this survey. Try another survey soon.";
        public static readonly string StrTakeSurvey = "Take Survey";
        public static readonly string StrCheckingSurvey = "Checking for Surveys";
        public static readonly string StrNoSurveyAvailable = "No Surveys available";

        //Shop and Save
        public static readonly string StrShopAndSaveText = "Shop online or in store at partner retailers and reduce your Northwind Wireless bill.";
        public static readonly string StrStartshopping = "Start Shopping";
        /// <summary>
        /// Same text as StrTermsAndConditions, kept as a separate field.
        /// </summary>
        public static readonly string StrShopSaveTermsConditions = "Terms & Conditions";
        /// <summary>
        /// Long help text with dollar amounts but no braces, so it is shown as is and would also
        /// pass through string.Format unchanged.
        /// </summary>
        public static readonly string StrCardOffersHelp =
            "Register any Visa, MasterCard or American Express credit or debit card within the ObdeTec app. Next, you browse and “link” offers to your registered card. To redeem the offer you simply use the linked credit or debit card to make purchases online or in store that meet the merchant’s offer requirements (for example, spend $20 at Acme Stores and receive $5 toward your Northwind Wireless Bill). Your savings will be applied to your wireless bill through the ObdeTec app.";

        /// <summary>
        /// Two literals joined with +, which the compiler folds into one constant string. {0:0.#}
        /// prints at most one decimal and drops a trailing zero: 2.5 gives "2.5%", 3.0 gives "3%"
        /// and 2.46 gives "2.5%". The \r\n pairs leave a blank line before the last sentence.
        /// </summary>
        public static readonly string StrAffiliateOffersHelp =
            "Through the ObdeTec app you can purchase Groupon deals. {0:0.#}% of the Groupon purchase price will be applied toward your Northwind Wireless bill. It’s that easy.\r\n"
            + "\r\nMust purchase Groupon within the ObdeTec app to receive credit on your Northwind Wireless Bill.";

        public static readonly string StrTotalSavingsSoFar = "Total ObdeTec Savings";
        public static readonly string StrSavingHeaderDesc = "Date";
        public static readonly string StrSavingHeaderAmount = "Savings";
        public static readonly string StrSavingHistory = "Savings History";
        public static readonly string StrSavingHeaderType = "Type";
        public static readonly string StrTotalSavings = "Total Savings";
        
        // Subscriber Non Jalvaria
        public static readonly string StrSubscriberNonJalvariaTitle = "Northwind Wireless Customers Only";
        /// <summary>
        /// The bracketed text in this body is literal, and there are no braces, so no arguments are
        /// needed.
        /// </summary>
        public static readonly string StrSubscriberNonJalvariaBody1 = "This app is only available for Northwind Wireless® customers. Go to [http://m.northwindwireless.example/whyswitch/index.html] to learn how to switch to Northwind Wireless®.";
        public static readonly string StrSubscriberNonJalvariaBody2 = "To speak with a sales representative about switching to Northwind Wireless, please call [1-800-555-0100].";
        public static readonly string StrSubscriberNonJalvariaBody3 = "If you use the app you will not receive credit toward your bill.";

        // Subscriber UnSupported Plans
        public static readonly string StrSubscriberUnSupportPlanTitle = "Note for Northwind Wireless Prepaid Customers";
        public static readonly string StrSubscriberUnSupportPlanBody = "We are sorry. This app is not yet available for Northwind Wireless® Ready Connect or Simple Connect plans.";
        public static readonly string StrSubscriberUnSupportFooter = "If you would like to be contacted by a Northwind Wireless® representative when the app is available for Simple Connect Prepaid Plans and Ready Connect Prepaid Plans, please provide your name and email.";


        // Why Switch
        public static readonly string StrWhySwitch = "Why Switch";
        public static readonly string StrContinue = "Continue";
        public static readonly string StrSubmit = "Submit";
        public static readonly string StrExit = "Exit";
        public static readonly string StrJoinJALVARIA = "Join Northwind Wireless®";
        public static readonly string StrPrepaidCustomer = "Prepaid Customers";
        public static readonly string StrEnterFirstName = "Enter First Name";
        public static readonly string StrEnterEmailAddress = "Enter Email Address";
        public static readonly string StrEnterPhoneNumber = "Enter Phone Number";
        public static readonly string StrThanksForInterest = "Thank you for your interest.  We will contact you when the app is available for Simple Connect Prepaid Plans and Ready Connect Prepaid Plans.";
        public static readonly string StrBelneRenHome = "Northwind Wireless Home";
        public static readonly string StrSpeakTo = "Or to speak with a sales representative about switching to Northwind Wireless, please call [1-800-555-0100].";

        //Offers
        public static readonly string StrUsingYourLocation = "Using your location";
        public static readonly string StrCategories = "Categories";
        public static readonly string StrSetLocation = "Set Location";
        public static readonly string StrChooseLocationToStart = "Set your location to see Groupon offers in that area.";
        /// <summary>
        /// The \r\n moves the second half of the loading message to a new line. The dots are
        /// separate periods, not the ellipsis character used in StrGettingCardLinkedOffers.
        /// </summary>
        public static readonly string StrGettingAffiliateOffers = "Loading Groupon offers... \r\nthis may take a moment....";
        public static readonly string StrNoAffiliateOffersDataConnection = "Unable to load offers, please check your data connection and try again.";
        public static readonly string StrNoAffiliateOffers = "There are no offers available, please come back later and try again.";
        public static readonly string StrUseMyLocation = "Use my location";
        public static readonly string StrAllOffers = "All Offers";
        public static readonly string StrLocationServicesHeading = "Location Services";
        public static readonly string StrLocationServicesBody = "Turn on Locations services to see local offers.";
        public static readonly string StrLocationUnableToGet = "Unable to get your current location.";
        /// <summary>
        /// iOS wording that begins with \r\n and gives a settings path with &gt; separators. It is
        /// a longer variant of StrLocationServicesBody, which omits the path.
        /// </summary>
        public static readonly string StrTurnOnLocationServicesBodyIOS = "\r\nTurn on Location Services to see local offers.\r\n\r\nGo to Settings > Privacy > turn on \"Location Services\"";
        public static readonly string StrReturnToOffers = "Return to Offers";
        public static readonly string StrOpeningAffilateError = "We can't show you this Groupon offer right now, please check your data connection and try again.";
        public static readonly string StrOpeningCardAffiliatePage = "Loading offer...";
        /// <summary>
        /// The placeholder sits inside square brackets: Format fills {0} and keeps the brackets, so
        /// "$2.00" gives "save [$2.00] on your bill".
        /// </summary>
        public static readonly string StrTapBuySingle = "Tap Buy! to get this offer and save [{0}] on your bill.";
        /// <summary>
        /// Same bracket-and-placeholder shape as StrTapBuySingle, but the sentence says "up to" the
        /// amount.
        /// </summary>
        public static readonly string StrTapBuyMultiple = "Purchase this Groupon to save up to [{0}] on your bill.";
        public static readonly string StrCongradOnPurchase = "Congratulations on your purchase!";
        public static readonly string StrCreditShowInApp = "Your ObdeTec credit may take up to 24 hours to show up in the app";
        public static readonly string StrCardLinked = "Card Linked";
        /// <summary>
        /// Same "Back" text as StrAppBarBack, in a separate field.
        /// </summary>
        public static readonly string StrMoneyBack = "Back";

        public static readonly string StrFilterOffers = "Filter Offers";
        /// <summary>
        /// {0} comes before the word Offers, so passing "Blue" gives "Blue Offers".
        /// </summary>
        public static readonly string StrOffersForCard = "{0} Offers";
        public static readonly string StrChooseCard = "Select a Card";
        public static readonly string StrNoffersAllEnrolled = "All offers have been linked! Check back soon to see new offers.";

        /// <summary>
        /// Same text as StrNoAffiliateOffersDataConnection, in an independent field.
        /// </summary>
        public static readonly string StrNoOffersDataConnectionProblem = "Unable to load offers, please check your data connection and try again.";
        public static readonly string StrMyLinkedOffers = "My Linked Offers";
        public static readonly string StrEnrollmentOffers = "Enrollment pending";
        public static readonly string StrLinkedOffers = "Linked offers";
        public static readonly string StrRedeemedOffers = "Redeemed offers";
        public static readonly string StrSuccessRegisterCard = "Your card was successfully registered!";
        public static readonly string StrLinkYouCardToOffer = "You haven't linked any offers to your card. When you do, the offers will appear here.";
        /// <summary>
        /// The time spans in this text and the next (2 hours, 30 days) are fixed words, not
        /// computed from any value here.
        /// </summary>
        public static readonly string StrPendingHelp = "Offers may take up to 2 hours to become available. When availible they will appear in \"My Linked Offers\".";
        public static readonly string StrLinkedHelp = "Offers that have been used within the last 30 days will display here.";
        public static readonly string StrRedeemedHelp = "Redeemed offer help text";
        public static readonly string StrOfferAddedToCard = "This offer was successfully linked to your card.";
        //dynamic text
        public static readonly string StrTakeOffer = "Link to card";

        public static readonly string StrEligiableCard = "Eligible Cards";
        public static readonly string StrGettingCardLinkedOffers = "Loading offers…";
        public static readonly string StrRegisterCardFirstHeader = "Add a Card";
        public static readonly string StrRegisterCardFirstBody = "To link this offer you must add an eligible card.";
        public static readonly string StrShare = "Share";
        public static readonly string StrShareTest = "I'm lowering my Northwind Wireless bill with ObdeTec™.";
        public static readonly string StrFailedToLinkCard = "We were unable to link this offer. Please try a different card.";
        public static readonly string StrFailedToAddOfferToCard = "We couldn't link this offer to your card. Please check your data connection and try again.";
        /// <summary>
        /// {0} names a kind of card: "Blue" gives "No offers available for Blue cards."
        /// </summary>
        public static readonly string StrNoMatchingOffers = "No offers available for {0} cards.";
        public static readonly string StrOffer = "Offer";
        public static readonly string StrAddCard = "Add card";
        public static readonly string StrMyCards = "My Cards";
        public static readonly string StrHaveNotRegisteredCard = "You haven't registered any cards";
        public static readonly string StrAddCardStartSaving = "Add a card to start saving";
        public static readonly string StrAddACard = "Add a card";
        public static readonly string StrFooterTitle = "Card(s) awaiting approval";
        public static readonly string StrFooterTip = "Your cards will appear here when they have been approved, please check back soon.";
        public static readonly string StrMaxCardReachedTitle = "Maximum number of cards reached";
        /// <summary>
        /// The limit of 5 cards appears only in this text, and no numeric field here holds it, so
        /// the number has to be edited by hand if the limit changes.
        /// </summary>
        public static readonly string StrMaxCardReachedMessage = "You can register up to 5 cards. Please remove a card before adding a new one.";
        public static readonly string StrRemoveCardTitle = "Remove this card?";
        public static readonly string StrRemoveCardMessage = "Warning: All offers linked to this card will be removed if you delete this card.";
        public static readonly string StrRemove = "Remove";
        public static readonly string StrAllCards = "All cards";
        public static readonly string StrErrorDeletingCard = "Unable to delete this card. Please check your connection and try again.";
        public static readonly string StrCouponsLoading = "You are now connecting to a secure page hosted by Coupons.com.";
        public static readonly string StrCouponsInformation = "Your payment card information is being provided directly to Coupons.com. The ObdeTec application will not have access to the payment card information that you enter here.";
        public static readonly string StrAffiliateLoading = "You are now connecting to Groupon’s website where you will be sharing any information directly with Groupon.";
        public static readonly string StrChooseLocation = "Choose Location";
        public static readonly string StrChooseCategory = "Choose Category";
        public static readonly string StrPhoneInstructions1 = "Before you start reducing your bill, we need to verify your phone number.";
        public static readonly string StrPhoneInstructions2 = "Please note, only Northwind Wireless customers will receive an SMS with a verification code. Non-Northwind Wireless customers will not be able to use the app at this time.";
        public static readonly string StrPhoneNumberPlaceHolder = "phone number";
        public static readonly string StrEnterValidNumber = "Please enter a vaild phone number";
        public static readonly string StrCodeInstructions1 = "We just sent a verification code to";
        public static readonly string StrCodeInstructions2 = "There may be a slight delay before you receive your verification code.";
        public static readonly string StrVerificationCodePlaceHolder = "verification code";
        public static readonly string StrIncorrectPin = "Incorrect Pin";
        public static readonly string StrResendVerificationCode = "Resend verification code";

        public static readonly string StrCardLinkedOffers = "Card Linked Offers";
        public static readonly string StrGroupon = "Groupon";

        public static readonly string StrCardLinkedTip_1 = "Add your payment card";
        public static readonly string StrCardLinkedTip_2 = "Link offers to that card";
        public static readonly string StrCardLinkedTip_3 = "Shop in store or online";
        public static readonly string StrCardLinkedTip_4 = "Save on your Northwind Wireless Bill";
        public static readonly string StrViewOffers = "View offers";
        public static readonly string StrGreatDeals = "Great Deals";
        /// <summary>
        /// Same {0:0.#} rule as StrAffiliateOffersHelp: 2 gives "2%" and 2.75 gives "2.8%".
        /// </summary>
        public static readonly string StrAffliateTip = "Lower your Northwind Wireless Bill by {0:0.#}% of your Groupon purchase!";
        public static readonly string StrViewGrouponOffers = "View Groupon offers";

        // Card Register
        public static readonly string StrRegisterCard = "Register Card";
        public static readonly string StrOpeningCardRegPage = "Opening card registration...";
        public static readonly string StrOpeningCardRegError = "We couldn't open card registration, please check your data connection and try again.";

        //Poolfish
        public static readonly string StrPollFishTermsConditions = "PollFish Terms & Conditions";
        public static readonly string StrAccept = "Accept";

        //Profile
        public static readonly string StrNotValidAnswers = "Oops, it looks like you haven’t filled out your profile. Take a minute to finish up.";

        /// <summary>
        /// The five-digit rule is stated in text only; this class holds no check for it.
        /// </summary>
        public static readonly string StrCheckZipCode = "Please check your zip code, zip code must be 5 digits";

        public static readonly string StrUserProfile = "User Profile";
        public static readonly string StrQuestionDOB = "What is your date of birth?";
        /// <summary>
        /// The age of 13 appears in text only and is not held as a number in this class.
        /// </summary>
        public static readonly string StrUnderAge = "Please Note: ObdeTec is intended for use by persons who are at least 13 years of age. If you are under 13 years of age, you may not download and use the Application.  Please exit and delete the app.";
        public static readonly string StrExitApp = "Exit App";
        public static readonly string StrReEnter = "Re-enter";

        public static readonly string StrQuestionGender = "What is your gender?";
        public static readonly string StrMale = "Male";
        public static readonly string StrFemale = "Female";

        public static readonly string StrQuestionZipCode = "What is your home zip code?";

        public static readonly string StrQuestionMaritalStatus = "What is your marital status?";
        /// <summary>
        /// Answer texts for StrQuestionMaritalStatus: this field and the next four give five
        /// choices.
        /// </summary>
        public static readonly string StrSingle = "Single, never married";
        public static readonly string StrMarried = "Married or domestic partnership";
        public static readonly string StrWidowed = "Widowed";
        public static readonly string StrDivorced = "Divorced";
        public static readonly string StrSeperated = "Separated";

        public static readonly string StrQuestionIncome = "What was your total household income before taxes during the past 12 months?";
        /// <summary>
        /// Seven income bands in ascending order with no gaps or overlaps between whole-dollar
        /// amounts. Each upper bound ends in 999 and the next band starts at the following
        /// thousand, so 34,999 falls in Str25_35 and 35,000 in Str35_50, while Str150more is
        /// open-ended.
        /// </summary>
        public static readonly string StrLess25 = "Less than $25,000";
        public static readonly string Str25_35 = "$25,000 to $34,999";
        public static readonly string Str35_50 = "$35,000 to $49,999";
        public static readonly string Str50_75 = "$50,000 to $74,999";
        public static readonly string Str75_100 = "$75,000 to $99,999";
        public static readonly string Str100_150 = "$100,000 to $149,999";
        public static readonly string Str150more = "$150,000 or more";
        /// <summary>
        /// A generic prompt text, not one of the bands.
        /// </summary>
        public static readonly string StrChooseOne = "Choose one";

        public static readonly string StrQuestionChildren = "Do you have children in the home?";
        public static readonly string StrPreferNotToSay = "Prefer not to say";

        public static readonly string StrUserProfileIntroNew = "Get the most out of ObdeTec.  Answer these questions so we can show you the most relevant deals.";
        /// <summary>
        /// Three reminder wordings for new users, numbered 1 to 3. The existing-user set below also
        /// has three, so the two sets line up by number.
        /// </summary>
        public static readonly string StrUserProfileReminderNew1 = "Come finish your profile and start lowering your Northwind Wireless bill!";
        public static readonly string StrUserProfileReminderNew2 = "You could be lowering your Northwind Wireless bill! Come back to ObdeTec.";
        public static readonly string StrUserProfileReminderNew3 = "We miss you and want you to lower your Northwind Wireless bill!";

        public static readonly string StrUserProfileIntroExisting = "Make your ObdeTec experience more relevant.  Answer a few short questions.";
        public static readonly string StrUserProfileReminderExisting1 = "Tell us about yourself to make sure you get the best offers.";
        public static readonly string StrUserProfileReminderExisting2 = "Stop by ObdeTec and finish up your profile.";
        public static readonly string StrUserProfileReminderExisting3 = "Finish your profile so we can show you the best deals.";

        //lock screen engagement messages
        public static readonly string StrUserTandCReminder = "Please open ObdeTec to accept the current Terms and Conditions.";

        /// <summary>
        /// Same text as StrUserProfile, kept in a separate field.
        /// </summary>
        public static readonly string StrProfileSaveErrorTitle = "User Profile";
        public static readonly string StrProfileSaveErrorBody = "We're having trouble saving your profile right now.  Please check your data connection and try again.";

        

        //lock screen engagement messages
        public static readonly string StrLockWelcome = "WelcomeMessage";
        /// <summary>
        /// Two placeholders, the swipe count in {0} and the amount in {1}, as in
        /// Format(StrLockGoalSwipeReached, 200, "$5.00").
        /// </summary>
        public static readonly string StrLockGoalSwipeReached = "Congratulations! You've reached {0} swipes. Keep Simple Save turned on to receive your {1} bill reduction.";
        public static readonly string StrLockSaveCycleComplete = "Congratulations! You reduced your Northwind Wireless® bill by {0}.";
        /// <summary>
        /// Four placeholders, in order: current swipes, required swipes, cut-off date text and
        /// amount. Format(StrLockNearingEnd, 120, 200, dateText, "$5.00") reads "You are at 120
        /// swipes. You need 200 swipes before dateText to receive your $5.00 ...", and fewer than
        /// four arguments throws FormatException.
        /// </summary>
        public static readonly string StrLockNearingEnd = "You are at {0} swipes. You need {1} swipes before {2} to receive your {3} Simple Save bill reduction.";
        public static readonly string StrLockHalfWay = "Open ObdeTec to check your progress toward savings and save even more.";
        /// <summary>
        /// No placeholders: "today" is fixed text, not a formatted date.
        /// </summary>
        public static readonly string StrLockCycleStarts = "Your savings are being processed and will show up on your next bill with a bill cycle end date after today.  Your Simple Save progress meter and ObdeTec savings start again today!";

        public static readonly string StrNewTandTc = "We have updated our T&C’s and/or Privacy Policy.  To keep using ObdeTec click “Learn More” to review the updates.";
        public static readonly string StrSwipLimitedReached = "You have reached the Simple Save swipe limit. You will start getting credit for swipes again soon.  Visit the app FAQs to learn more about swipe limits.";

        
        /// <summary>
        /// Title and body texts are paired by name (…Title with …Body). The SIM pair below is named
        /// StrNoSim and StrNeedSim instead.
        /// </summary>
        public static readonly string StrNoConnectionTitle = "No data connection";
        public static readonly string StrNoConnectionBody = "We can't connect to the Internet at the moment. Please check if your mobile data or Wi-Fi connections are on.";

        public static readonly string StrAirplanModeTitle = "Airplane mode enabled";
        public static readonly string StrAirplanModeBody = "You’ll need to disable airplane mode to use ObdeTec.";

        public static readonly string StrNoWifiTitle = "No Wi-Fi connection";
        public static readonly string StrNoWifiBody = "You’re not connected to Wi-Fi. Would you like to watch commercials using your data connection? Normal data charges apply.";

        public static readonly string StrNoSim = "SIM error";
        public static readonly string StrNeedSim = "You must have an active phone number/SIM card.";

        public static readonly string StrServerUnAvailable = "Connection Error";
        public static readonly string StrServerUnAvailableBody = "There has been a problem contacting the server. Please check Wi-Fi or mobile data is available and the time on your device is correct. To establish a secure connection, your clock needs to be set correctly.";

        public static readonly string StrExtendBatteryLife = "Extend Battery Life";
        public static readonly string StrExtendBatteryLifeBody = "ObdeTec™ recommends setting your screen timeout to 1 minute or less to improve battery life. Select Settings> Screen timeout.";

        public static readonly string StrContentError = "None Selected";
        public static readonly string StrContentBody = "You must have at least one content feed selected to use Simple Save.";

        public static readonly string StrInvalidEmail = "Please enter a valid email address.";


        public static readonly string StrInterestBasedAds = "Allow interest-based ads?";
        public static readonly string StrInterestBasedAdsBody = "Important: To maximize your savings, opt in to interest-based ads. \r\n\r\nGo to Accounts > Google > Ads > uncheck \"Opt out of interest-based ads\"";

        /// <summary>
        /// StrUseAnswerSaveBody and StrUseAnswerSaveBodyIOS state the same requirement with
        /// different settings paths, and only the IOS variant starts with \r\n.
        /// </summary>
        public static readonly string StrUseAnswerSaveBody = "Important: To use Answer & Save you must opt in to interest-based ads.  \r\n\r\nGo to Accounts > Google > Ads > uncheck \"Opt out of interest-based ads\"";
        public static readonly string StrUseAnswerSaveBodyIOS = "\r\nImportant: To use Answer & Save you must turn off Limit Ad Tracking.  \r\n\r\nGo to Settings > Privacy > Advertising > turn off \"Limit Ad Tracking\"";

        public static readonly string StrErrorLoadingPage = "Unable to load page. Please check your connection and try again.";

        public static readonly string StrAppUpdatedNotification = "Open the ObdeTec app to accept new Terms and Conditions";

        public static readonly string StrAppNoneLockScreenHeader = "Update Settings";
        /// <summary>
        /// {0} is the amount to earn, and the escaped quotes around none are literal.
        /// </summary>
        public static readonly string StrAppNoneLockScreenBody = "To use Simple Save and earn {0} you must select a device lockscreen setting other than \"none\"";

        //Common Messages
        public static readonly string StrCancel = "Cancel";
        /// <summary>
        /// Generic button captions with no placeholders.
        /// </summary>
        public static readonly string StrOK = "OK";
        public static readonly string StrYes = "Yes";
        public static readonly string StrNo = "No";
        public static readonly string StrWatch = "Watch";
        public static readonly string StrNoWatch = "Don't Watch";
        public static readonly string StrContactMe = "Contact Me";
        public static readonly string StrNoThanks = "No Thanks";
        public static readonly string StrFinish = "Finish";

        public static readonly string StrDontShowAgain = "Don't show me this again";

        public static readonly string StrUpgradeTitle = "ObdeTec Update";
        public static readonly string StrUpgradeBody = "Select to upgrade ObdeTec.";

        public static readonly string StrUpdatedTitle = "ObdeTec Updated";
        public static readonly string StrUpdatedBody = "Run ObdeTec to keep saving";
        public static readonly string StrSimChangedTitle = "SIM Changed";
        public static readonly string StrSimChangedBody = "Please run ObdeTec to start saving again";

        /// <summary>
        /// Unlike every other member here, this field and LockScreenGracePeriodInHours are mutable
        /// public static ints, not readonly. Any code can assign them, and the new value is seen
        /// across the process until it ends.
        /// </summary>
        public static int NumTimesToDisplayLockScreenMessage = 1;
        /// <summary>
        /// Hours, default 24. StrLockScreenIsOffBody states "24 hours" as literal text, so changing
        /// this field does not change that message, and the two must be kept in step by hand.
        /// </summary>
        public static int LockScreenGracePeriodInHours = 24;

        public static readonly string StrLockScreenIsOffTitle = "Lock Screen Off";
        public static readonly string StrLockScreenIsOffBody = "Simple Save must be turned back on within 24 hours to receive your {0} Simple Save bill reduction.";

        public static readonly string StrBillCycleEndTitle = "ObdeTec Savings";
        /// <summary>
        /// {0} takes the amount and {1} the date text. The two spaces between the sentences are
        /// literal.
        /// </summary>
        public static readonly string StrBillCycleEndBody = "Congratulations! You reduced your bill by {0}.  Your savings will be applied to your first bill that closes after {1}.";

        /// <summary>
        /// Metric event keys are upper-case words joined by underscores. The string value is the
        /// key: renaming a field leaves it unchanged, while editing the string produces a different
        /// key.
        /// </summary>
        public static readonly string MetricTermsAccepted = "APP_TERMS_ACCEPTED";
        public static readonly string MetricFirstRun = "APP_FIRST_RUN";
        public static readonly string MetricAppLaunch = "APP_LAUNCH";
        public static readonly string MetricSurveyCompleted = "APP_SURVEY_COMPLETED";
        public static readonly string MetricPageViewed = "APP_PAGE_VIEWED";
        public static readonly string MetricCommericalStatus = "APP_COMMERCIAL_STATUS";
        public static readonly string MetricLockScreenStatus = "APP_LOCKSCREEN_STATUS";
        public static readonly string MetricDataUsage = "APP_DATA_USAGE";
        public static readonly string MetricBillCycleComplete = "APP_BILL_CYCLE_COMPLETE";
        public static readonly string MetricUpgradedBuild = "APP_UPGRADED_BUILD";
        public static readonly string MetricDataCapReached = "APP_DATA_CAP_REACHED";
        public static readonly string MetricResetApp = "APP_RESET";
        /// <summary>
        /// The LOCKSCREEN_ and ACTIVE_ keys sit beside the APP_ ones without a shared prefix, so
        /// filtering on "APP_" alone leaves them out.
        /// </summary>
        public static readonly string MetricUnlockLockScreen = "LOCKSCREEN_UNLOCK";
        public static readonly string MetricEngadgement = "LOCKSCREEN_ENGAGEMENT";
        public static readonly string MetricClockCheck = "LOCKSCREEN_CLOCK_CHECK";
        public static readonly string MetricLockImpression = "ACTIVE_LOCKSCREEN_IMPRESSION";
        public static readonly string MetricLockScreenScreenOn = "ACTIVE_LOCKSCREEN_SCREEN_ON";
        public static readonly string MetricScreenOn = "ACTIVE_SCREEN_ON";
        public static readonly string MetricCommericalWatched = "ACTIVE_APP_COMMERCIAL_WATCHED";
        public static readonly string MetricStartedSurvey = "ACTIVE_APP_START_SURVEY";
        public static readonly string MetricCardLinkedOfferMallViewed = "APP_CARD_LINKED_OFFER_MALL_VIEWED";
        public static readonly string MetricCardLinkedOfferFinePrintViewed = "APP_CARD_LINKED_OFFER_FINE_PRINT_VIEWED";
        public static readonly string MetricCardLinkedOfferEnrolledCard = "APP_CARD_LINKED_OFFER_ENROLLED_CARD";
        public static readonly string MetricAffliliateOfferMallViewed = "APP_AFFILIATE_OFFER_MALL_VIEWED";
        public static readonly string MetricAffliliateOfferFinePrintViewed = "APP_AFFILIATE_OFFER_FINE_PRINT_VIEWED";
        public static readonly string MetricAffliliateOfferClickBuyNow = "APP_AFFILIATE_OFFER_CLICK_BUY_NOW";
        public static readonly string MetricAffliliateOfferReturnToNativApp = "APP_AFFILIATE_OFFER_RETURN_TO_NATIVE_APP";

        /// <summary>
        /// Each value is a small JSON object with a single "type" member, written with escaped
        /// quotes. Because they contain literal braces, passing one of them to string.Format as the
        /// format string throws FormatException.
        /// </summary>
        public static readonly string TypeLockScreenAd = "{\"type\":\"ADENDA_AD\"}";
        public static readonly string TypeLockScreenJalvariaAd = "{\"type\":\"JALVARIA_AD\"}";
        public static readonly string TypeLockScreenJalvariaMsg = "{\"type\":\"JALVARIA_MSG\"}";

        public static readonly string StrComingSoon = "Coming soon";
        /// <summary>
        /// An absolute web address held as text, separate from the addresses near the top of the
        /// class.
        /// </summary>
        public static readonly string StrSettingsUrl = "https://www.google.com/settings/u/0/ads/authenticated";

        #endregion

    }
}
