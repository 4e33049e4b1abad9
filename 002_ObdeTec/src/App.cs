/*
 * Acts as the application object that picks the first screen and routes deep links. SetStartupPage
 * reads the stored profile, rules and app-data flags from ObdeTecDatabase and sets a
 * NavigationPage root through one of the Set...Page methods, each followed by SetAppColor.
 * SetMainPage adds the survey and onboarding gates, and only then runs NavigateToAsync.
 * NavigateToAsync reads the shared static RequestNavigateToPage, moves the main navigation stack
 * to the matching page and clears the request. Static fields hold notification ids, push message
 * keys and delegate hooks, which stay null until something assigns them.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using XLabs.Ioc;
using ObdeTec.Data;
using System.Linq;

namespace ObdeTec
{
    public class App : Application
    {
        /// <summary>
        /// Distinct ids 0 to 12, one per kind of notification; they are mutable static fields, so
        /// reassigning one changes the id that every user of it sees.
        /// </summary>
        public static int LOCKSCREEN_OFF_NOTIFICATION = 0;
        public static int END_BILL_CYCLE_NOTIFICATION = 1;
        public static int UPGRADE_AVAILABLE_NOTIFICATION = 2;
        public static int UPDATED_NOTIFICATION = 3;
        public static int SIM_CHANGED_NOTIFICATION = 4;
        public static int PUSH_OFFER_REDEEMED_NOTIFICATION = 5;
        public static int PUSH_PURCHASE_MADE_NOTIFICATION = 6;
        public static int PUSH_CANCELLED_TC_NOTIFICATION = 7;
        public static int PUSH_CANCELLED_PC_NOTIFICATION = 8;
        public static int PUSH_CARD_REGISTERED_NOTIFICATION = 9;
        public static int CHANGE_LOCKTYPE_NOTIFICATION = 10;
        public static int REMIND_ACCEPTED_TC_NOTIFICATION = 11;
        public static int REMIND_COMPLETE_SURVEY_NOTIFICATION = 12;

        /// <summary>
        /// Keys compared against the type of an incoming push message; being const, their values
        /// are compiled into each caller.
        /// </summary>
        public const string PushNotificationOfferActivated = "cardOfferActivated";
        public const string PushNotificationOfferRedeemed = "cardOfferRedeemed";
        public const string PushNotificationCardRegistered = "cardRegistered";
        public const string PushNotificationPurchaseMade = "affiliatePurchaseMade";
        public const string PushNotificationPurchaseCancelledThisCycle = "affiliatePurchaseCancelledThisCycle";
        public const string PushNotificationPurchaseCancelledPrevCycle = "affiliatePurchaseCancelledPrevCycle";
        public const string PushNotificationSettingsUpdated = "settingsUpdated";

        public const int ProfileCompletionReminderNewUser = 0;
        public const int ProfileCompletionReminderExistingUser = 4;
        public const int ReminderTime1 = 1;
        public const int ReminderTime2 = 7;
        public const int ReminderTime3 = 30;

        public static bool FinishOnBack;
        public static bool VideoWatchedCredit;
        public static int BillCycleLength = -1;
        public static long PhoneNumber;
        /// <summary>
        /// Each of these delegates is null until assigned, and invoking one that is still null
        /// throws NullReferenceException.
        /// </summary>
        public static Action<bool> EnableLockScreen;
        public static Action ActionAllBackgroundTasks;

        public static Action<string, string, bool, int> AndroidNotification;
        public static Action AndroidNotificationToUpdate;
        public static Action<long> SetPhoneNumber;

        public static Action ClearAllNotifcations;

        public static Action UpdateDataUsage;
        public static string AppVersion;
        public static string AppBuildVersion;
        /// <summary>
        /// Pending deep link read by NavigateToAsync, which matches it by substring and sets it
        /// back to null once handled; it stays set while the root isn't MainPage.
        /// </summary>
        public static string RequestNavigateToPage;

        /// <summary>
        /// isError may be left out; the platform's logger takes all three.
        /// </summary>
        public delegate void LogMessageHandler(string tag, string message, bool isError = false);
        /// <summary>
        /// The catch block in SetStartupPage calls this directly, so it must be assigned before
        /// startup runs.
        /// </summary>
        public static LogMessageHandler LogMessage;

        public static ISaveAndLoad SaveAndLoad;

        public static bool AppInForeground;
        /// <summary>
        /// Set by the constructor, so it refers to the most recently created App; SetMainPage
        /// reaches SetIntroPage through it.
        /// </summary>
        public static App Application;
        /// <summary>
        /// The last outside link a page opened (ErrorContactPage's switch link).
        /// </summary>
        public string lastLink;

        public App()
        {
            Application = this;
        }

        public void SetStartupPage()
        {
            try
            {

                // The terms check comes before everything else, so a user who never accepted,
                // accepted an older version or is flagged to re-accept always lands on the terms
                // page. Example: TCAcceptedVersion 2 against rules.TCVersion 3 opens the terms
                // page.
                Profile profile = ObdeTecDatabase.Instance().GetProfile();
                Rules rules = ObdeTecDatabase.Instance().GetRules();

                if (profile.TCAcceptedDate == 0 || profile.TCAcceptedVersion != rules.TCVersion
                    || profile.NeedsToReAcceptTC)
                    SetTermsPage();
				else
				{
                    // The subscription check runs only while ShowSubscriptionState is set in the
                    // ApplicationFlags bit mask.
                    AppData appData = ObdeTecDatabase.Instance().GetAppData();
                    if ((appData.ApplicationFlags & AppData.AppFlags.ShowSubscriptionState) == AppData.AppFlags.ShowSubscriptionState)
                    {
                        // The prepaid case keeps the flag set, so this error page comes back on
                        // each startup; any other state goes on to SetMainPage.
                        if (profile.SubscriberState == BririNix.Profile.SUBSCRIBER_PRE_PAID)
                            SetErrorContactPage(BririNix.UserContactRequest.REASON_JALVARIA_PREPAID);
                        else if (profile.SubscriberState == BririNix.Profile.SUBSCRIBER_NON_JALVARIA)
                        {
                            SetErrorContactPage(BririNix.UserContactRequest.REASON_NON_JALVARIA);
                            // The REASON_NON_JALVARIA page shows only once, because the flag is
                            // cleared and saved here and later startups skip this check.
                            appData.ApplicationFlags = appData.ApplicationFlags & ~AppData.AppFlags.ShowSubscriptionState;
                            ObdeTecDatabase.Instance().SaveAppData(appData);
                        }
                        else
                            SetMainPage();
                    }
                    else
                        SetMainPage();
                }
            }
            catch (Exception e)
            {
                // A failure while reading the profile, rules or app data is logged as an error and
                // falls back to SetMainPage, which reads the profile again itself.
                LogMessage("App.SetStartupPage()", e.Message, true);
                SetMainPage();
            }
		}

        /// <summary>
        /// Declared async void, so callers return before the deep-link navigation finishes and
        /// can't await it.
        /// </summary>
        public async void SetMainPage()
		{
			Profile profile = ObdeTecDatabase.Instance().GetProfile();
			// A Gender of -1 routes to the profile survey before onboarding or the main page.
			if (profile.Gender == -1)
				SetUserSurveyPage();
			else
			{
				AppData appData = ObdeTecDatabase.Instance().GetAppData();
				if ((appData.ApplicationFlags & AppData.AppFlags.ShowOnBoarding) == AppData.AppFlags.ShowOnBoarding)
				{
					// The onboarding flag is cleared and saved before the intro page is shown, so
					// the intro appears only once even if the app closes during it.
					appData.ApplicationFlags = appData.ApplicationFlags & ~AppData.AppFlags.ShowOnBoarding;
					ObdeTecDatabase.Instance().SaveAppData(appData);
					App.Application.SetIntroPage();
				}
				else
				{	
                    // SetAppColor must follow this assignment because it casts the new root to
                    // NavigationPage; NavigateToAsync then acts on any link stored before the main
                    // page existed.
                    base.MainPage = new NavigationPage(new MainPage());
                    SetAppColor();
				
                    await NavigateToAsync();
				}
			}
		}

        public void SetTermsPage()
        {
            base.MainPage = new NavigationPage(new TermConditionsAcceptPage());
            SetAppColor();
        }

        public void SetIntroPage()
        {
            base.MainPage = new NavigationPage(new IntroPage(true));
            SetAppColor();
        }

        public void SetErrorContactPage(int reason)
        {
            base.MainPage = new NavigationPage(new ErrorContactPage(reason));
            SetAppColor();
        }

        public void SetPhoneNumberPage()
        {
            base.MainPage = new NavigationPage(new PhoneNumberPage());
            SetAppColor();
        }

        public void SetUserSurveyPage()
        {
            base.MainPage = new NavigationPage(new UserProfilePage(false));
            SetAppColor();
        }

        /// <summary>
        /// Only on iOS, this sets white bar text on the blue bar of the current root. It assumes
        /// MainPage is a NavigationPage, which every Set...Page method assigns just before calling
        /// it.
        /// </summary>
        private void SetAppColor()
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                ((NavigationPage)MainPage).BarTextColor = Color.White;
                ((NavigationPage)MainPage).BarBackgroundColor = AppConstants.BlueColor;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Publishes an "OnResume" message with this App as sender, for any MessagingCenter
            // subscriber.
            MessagingCenter.Send(this, "OnResume");
        }

        public async Task NavigateToAsync()
        {
            // Handled only over MainPage: the terms, survey, intro and error roots leave it set.
            if (App.RequestNavigateToPage != null && MainPage.Navigation.NavigationStack[0].GetType() == typeof(MainPage))
            {
                // The checks use Contains and run in this order, so the first fragment found in
                // the link wins; a link that matches none changes nothing but is still cleared at
                // the end.
                if (App.RequestNavigateToPage.Contains("/main"))
                {
                    // Pops to root only when another page sits on top of MainPage.
                    if (MainPage.Navigation.NavigationStack[MainPage.Navigation.NavigationStack.Count - 1].GetType() != typeof(MainPage))
                        await MainPage.Navigation.PopToRootAsync();
                    else
                        App.RequestNavigateToPage = null;
                }
                else if (App.RequestNavigateToPage.Contains("/affiliateoffers"))
                {
                    string category = null;
                    string subcategory = null;
                    // The query is everything after the first '?', and its fields are split only
                    // on '#'. With no '?', both values stay null and the list page opens with null
                    // category and subcategory.
                    string[] tokens = App.RequestNavigateToPage.Split('?');
                    if (tokens != null && tokens.Length >= 2)
                    {
                        tokens = tokens[1].Split('#');
                        try
                        {
                            // Single throws if the category is missing or appears more than once, and
                            // SingleOrDefault if the subcategory appears more than once. Either case
                            // resets both category and subcategory to null; a link with only a
                            // category keeps it. Example:
                            // "x/affiliateoffers?category=a#subcategory=b" gives category "a" and
                            // subcategory "b".
                            category = tokens.Single(s => s.StartsWith("category=")).Substring(9);
                            // "subcategory=" doesn't start with "category=", so the Single above
                            // never counts it; 12 is the length of "subcategory=", as 9 is the
                            // length of "category=".
                            subcategory = tokens.SingleOrDefault(s => s.StartsWith("subcategory="))?.Substring(12);
                        }
                        catch (Exception)
                        {
                            category = null;
                            subcategory = null;
                        }
                    }
                    // Unlike the branches that compare the top page, this one always pops and
                    // pushes a new list, so a repeated link replaces an open list.
                    await MainPage.Navigation.PopToRootAsync();
                    await MainPage.Navigation.PushAsync(new AffiliateOfferListPage(category, subcategory));
                }
                else if (App.RequestNavigateToPage.Contains("/shopandsave"))
                {
                    // Opens the page only if it isn't already on top; otherwise the request is
                    // just dropped.
                    if (MainPage.Navigation.NavigationStack[MainPage.Navigation.NavigationStack.Count - 1].GetType() != typeof(ShopAndSaveGrouponPage))
                    {
                        await MainPage.Navigation.PopToRootAsync();
                        await MainPage.Navigation.PushAsync(new ShopAndSaveGrouponPage());
                    }
                    else
                        App.RequestNavigateToPage = null;
                }
                else if (App.RequestNavigateToPage.Contains("/answerandsave"))
                {
                    if (MainPage.Navigation.NavigationStack[MainPage.Navigation.NavigationStack.Count - 1].GetType() != typeof(AnswerAndSavePage))
                    {
                        await MainPage.Navigation.PopToRootAsync();

                        Profile profile = ObdeTecDatabase.Instance().GetProfile();
                        Rules rules = ObdeTecDatabase.Instance().GetRules();
                        // The separate terms page is pushed instead of AnswerAndSavePage when the
                        // stored version is 0 or differs from rules.PollFishTCVersion. Example:
                        // stored 1 against rules 2 gives the terms page, and a stored 0 leads
                        // there even when the rules version is also 0.
                        if (profile.PFTCAcceptedVersion == 0 || profile.PFTCAcceptedVersion != rules.PollFishTCVersion)
                            await MainPage.Navigation.PushAsync(new TermsConditionsPollfishPage());
                        else
                            await MainPage.Navigation.PushAsync(new AnswerAndSavePage());
                    }
                    else
                        App.RequestNavigateToPage = null;
                }
                else if (App.RequestNavigateToPage.Contains("/swipeandsave"))
                {
                    if (MainPage.Navigation.NavigationStack[MainPage.Navigation.NavigationStack.Count - 1].GetType() != typeof(SwipeAndSavePage))
                    {
                        await MainPage.Navigation.PopToRootAsync();
                        await MainPage.Navigation.PushAsync(new SwipeAndSavePage());
                    }
                    else
                        App.RequestNavigateToPage = null;
                }
                else if (App.RequestNavigateToPage.Contains("/savings"))
                {
                    if (MainPage.Navigation.NavigationStack[MainPage.Navigation.NavigationStack.Count - 1].GetType() != typeof(SavingsPage))
                    {
                        await MainPage.Navigation.PopToRootAsync();
                        await MainPage.Navigation.PushAsync(new SavingsPage());
                    }
                    else
                        App.RequestNavigateToPage = null;
                }
                else if (App.RequestNavigateToPage.Contains("/settings"))
                {
                    if (MainPage.Navigation.NavigationStack[MainPage.Navigation.NavigationStack.Count - 1].GetType() != typeof(SettingPage))
                    {
                        await MainPage.Navigation.PopToRootAsync();
                        await MainPage.Navigation.PushAsync(new SettingPage());
                    }
                    else
                        App.RequestNavigateToPage = null;
                }
                else if (App.RequestNavigateToPage.Contains("/privacypolicy"))
                {
                    // The web-content pages and OptingOutPage are pushed each time, even when the
                    // same page is already on top.
                    await MainPage.Navigation.PopToRootAsync();
                    await MainPage.Navigation.PushAsync(new WebViewPage(AppConstants.PrivacyStatementLink, AppConstants.StrPrivacyPolicy));
                }
                else if (App.RequestNavigateToPage.Contains("/termsandconditions"))
                {
                    await MainPage.Navigation.PopToRootAsync();
                    await MainPage.Navigation.PushAsync(new WebViewPage(AppConstants.TermsConditionsLink, AppConstants.StrTermsAndConditions));
                }
                else if (App.RequestNavigateToPage.Contains("/optingout"))
                {
                    await MainPage.Navigation.PopToRootAsync();
                    await MainPage.Navigation.PushAsync(new OptingOutPage());
                }
                else if (App.RequestNavigateToPage.Contains("/support"))
                {
                    await MainPage.Navigation.PopToRootAsync();
                    await MainPage.Navigation.PushAsync(new WebViewPage(AppConstants.SupportLink, AppConstants.StrSupport));
                }
                else if (App.RequestNavigateToPage.Contains("/faq"))
                {
                    await MainPage.Navigation.PopToRootAsync();
                    await MainPage.Navigation.PushAsync(new WebViewPage(AppConstants.FAQLink, AppConstants.StrFAQ));
                }

                // Cleared as well when the target page is already on top, so a later call (each
                // resume) doesn't repeat the link.
                App.RequestNavigateToPage = null;
            }
        }
    }
}
