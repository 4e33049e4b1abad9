/*
 * Builds the app's home screen and keeps it current. The constructor builds one tappable row for
 * each way to save: shop, answer, swipe (Android only) and watch (hidden). Each row is shown or
 * not according to bit flags in the stored Rules and AppData. While the page is visible,
 * DisplayData is attached to two database observers, so any data change redraws the earnings
 * total, the payout date, the swipe progress bar and the row subtitles. Taps push other pages, and
 * the shared ignoreTaps flag blocks a second push until OnAppearing runs again. The host must
 * assign PromptUser, checkLimitAdTrackingEnabled (Android) and checkLimitAdTrackingEnablediOS
 * before the calls that use them.
 */
using System;
using System.Linq;
using Xamarin.Forms;

using ObdeTec.Data;
using SQLite;
using System.Net.NetworkInformation;

namespace ObdeTec
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// When true, each "OnResume" message that arrives while the page is visible calls
        /// PromptUser again.
        /// </summary>
        public bool canPromptOnResume = true;
        /// <summary>
        /// Set before a page push and cleared by OnAppearing or by any branch that ends without
        /// navigating. It keeps fast double taps from pushing the same page twice.
        /// </summary>
        private bool ignoreTaps = false;
        /// <summary>
        /// Supplied by the Android host. It receives OnLimitAdTrackingChecked as a callback and
        /// reports whether ad tracking is limited; a false result lets the survey pages open.
        /// </summary>
        public Action<Action<bool>> checkLimitAdTrackingEnabled = null;
        /// <summary>
        /// Supplied by the iOS host and called synchronously in OnTapped. A true return opens the
        /// survey flow, which is the opposite sense to the Android callback's result.
        /// </summary>
        public Func<bool> checkLimitAdTrackingEnablediOS;
        /// <summary>
        /// Host-supplied prompt. OnAppearing calls it directly on the first appearance, so it must
        /// be assigned before the page is shown.
        /// </summary>
        public Action PromptUser = null;
        Grid swipeAndSaveGrid;
        Grid watchAndSaveGrid;
        Grid answerAndSaveGrid;
        Grid shopAndSaveGrid;
        ProgressSwipeSave swipeSaveProgress;
        Label watchSaveSubText;
        Label swipeSaveSubText;
        Label answerSaveSubText;
        Label shopSaveSubText;
        /// <summary>
        /// Holds the "new" badge image, which is created only when AddOther is given both enabled
        /// and newIcon. Only the shop row is built with newIcon, so this is that row's badge or
        /// stays null.
        /// </summary>
        Image newImage;
        /// <summary>
        /// Lets PromptUser run from OnAppearing just once per page instance. Later prompts come
        /// only through OnResume.
        /// </summary>
        private bool displayPrompts = true;

        public MainPage()
        {
            // Records a page-view metric before any UI is built.
            ClientLog.Instance().RecordMetric(AppConstants.MetricPageViewed, "{\"name\":\"Main\"}", Metric.eFlags.SendBuddy);

            InitializeComponent();

            Rules rules = ObdeTecDatabase.Instance().GetRules();

            AppData appData = ObdeTecDatabase.Instance().GetAppData();

            bool showNewIcon = false;

            if (Device.OS == TargetPlatform.Android)
            {
                // The "new" badge shows only on Android, and only while the ShowNewOnShopAndSave bit
                // is set in ApplicationFlags. OnTapped clears that bit once the shop row is
                // opened.
                showNewIcon = (AppData.AppFlags.ShowNewOnShopAndSave == (appData.ApplicationFlags & AppData.AppFlags.ShowNewOnShopAndSave));
            }

            // A function is enabled only when every bit of its flag is set in rules.Function. For
            // example, Function 0b0110 with a flag of 0b0010 gives (0b0110 & 0b0010) == 0b0010, so
            // the function is enabled.
            bool shopSaveEnabled = (rules.Function & (int)Rules.FunctionType.ShopAndSave) == (int)Rules.FunctionType.ShopAndSave;

            // The subtitle label comes back through the ref parameter and is stored in
            // shopSaveSubText, which DisplayData later rewrites.
            shopAndSaveGrid = AddOther("home_icon_shop", AppConstants.StrShopAndSave, AppConstants.StrShopSaveSubText, ref shopSaveSubText, true, shopSaveEnabled, showNewIcon);
            items.Children.Add(shopAndSaveGrid);

            bool answerSaveEnabled = (rules.Function & (int)Rules.FunctionType.AnswerAndSave) == (int)Rules.FunctionType.AnswerAndSave;

            // Answer and save
            answerAndSaveGrid = AddOther("home_icon_answer", AppConstants.StrAnswerAndSave, AppConstants.StrNoSurveyAvailable, ref answerSaveSubText, Device.OS == TargetPlatform.Android, answerSaveEnabled);
            items.Children.Add(answerAndSaveGrid);

            // Swip and save is Android only
            if (Device.OS == TargetPlatform.Android)
            {
                swipeAndSaveGrid = AddSwipeAndSave();
                items.Children.Add(swipeAndSaveGrid);
            }

            // Watch and save
            watchAndSaveGrid = AddOther("home_icon_watch", AppConstants.StrWatchAndSave, AppConstants.StrWatchCommericals, ref watchSaveSubText, seperator: false);
            items.Children.Add(watchAndSaveGrid);
            watchAndSaveGrid.IsVisible = false;

            // One recognizer is shared by all save rows. OnTapped tells them apart by comparing
            // the sender with each grid field.
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;

            // swipeAndSaveGrid is null on platforms other than Android, because the swipe row is
            // built only there.
            if (swipeAndSaveGrid != null) 
            {
                swipeAndSaveGrid.GestureRecognizers.Add(tapGestureRecognizer);
            }

            watchAndSaveGrid.GestureRecognizers.Add(tapGestureRecognizer);
            answerAndSaveGrid.GestureRecognizers.Add(tapGestureRecognizer);
            shopAndSaveGrid.GestureRecognizers.Add(tapGestureRecognizer);

            // Payout date
            TapGestureRecognizer tapPayout = new TapGestureRecognizer();
            tapPayout.Tapped += OnPayoutTapped;
            payoutTap.GestureRecognizers.Add(tapPayout);

            TapGestureRecognizer tapEarnings = new TapGestureRecognizer();
            tapEarnings.Tapped += OnEarningTapped;
            expectSavingsAmount.GestureRecognizers.Add(tapEarnings);

            SetupToolbar();

            NavigationPage.SetBackButtonTitle(this, AppConstants.StrAppBarBack);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Observers are attached here and removed in OnDisappearing, so DisplayData runs only
            // while the page is on screen. The direct call that follows draws the current data
            // straight away.
            ObdeTecDatabase.Instance().DataChangedObservers += DisplayData;

            ShopAndSaveDatabase.Instance().SavingsChangedObservers += DisplayData;

            DisplayData();

            // Reopens taps that OnTapped, OnEarningTapped or ToolbarNavigate blocked before pushing
            // a page. Coming back to this page is what unblocks them.
            ignoreTaps = false;

            if (displayPrompts)
            {
                PromptUser();

                displayPrompts = false;
            }

            // The subscription is paired with the Unsubscribe in OnDisappearing, so resume prompts
            // arrive only while this page is showing.
            MessagingCenter.Subscribe<App>(this, "OnResume", OnResume);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            MessagingCenter.Unsubscribe<App>(this, "OnResume");

            ObdeTecDatabase.Instance().DataChangedObservers -= DisplayData;

            ShopAndSaveDatabase.Instance().SavingsChangedObservers -= DisplayData;

        }

        public void OnResume(App obj)
        {
            if(canPromptOnResume)
            {
                PromptUser.Invoke();
            }
        }

        /// <summary>
        /// Routes a row tap to its page. Every branch that does not push a page sets ignoreTaps
        /// back to false; otherwise OnAppearing clears it when the user returns to this page.
        /// </summary>
        private async void OnTapped(object sender, EventArgs args)
        {
            if (ignoreTaps == true)
            {
                return;
            }

            ignoreTaps = true;

            if (sender == swipeAndSaveGrid)
            {
                await Navigation.PushAsync(new SwipeAndSavePage());
            }
            else if (sender == watchAndSaveGrid)
            {
                await Navigation.PushAsync(new WatchAndSavePage());
            }
            else if (sender == answerAndSaveGrid)
            {
                if (Device.OS == TargetPlatform.Android)
                {
                    // On Android the check is asynchronous. OnLimitAdTrackingChecked receives
                    // the result and either navigates or resets ignoreTaps.
                    // checkLimitAdTrackingEnabled must be set by the host first.
                    checkLimitAdTrackingEnabled(OnLimitAdTrackingChecked);
                }
                else
                {
                    if (checkLimitAdTrackingEnablediOS())
                    {
                        Profile profile = ObdeTecDatabase.Instance().GetProfile();
                        Rules rules = ObdeTecDatabase.Instance().GetRules();

                        // The Pollfish terms page is shown when the user has never accepted the
                        // terms (version 0) or accepted a version that differs from the one in
                        // Rules. For example, accepted 2 and required 3 gives the terms page;
                        // accepted 3 and required 3 gives the survey page.
                        if (profile.PFTCAcceptedVersion == 0 || profile.PFTCAcceptedVersion != rules.PollFishTCVersion)
                        {
                            await Navigation.PushAsync(new TermsConditionsPollfishPage());
                        }
                        else
                        {
                            await Navigation.PushAsync(new AnswerAndSavePage());
                        }
                    }
                    else
                    {
                        ignoreTaps = false;
                    }
                }
            }
            else if (sender == shopAndSaveGrid)
            {
                AppData appData = ObdeTecDatabase.Instance().GetAppData();

                // Turn off the new icon
                appData.ApplicationFlags &= ~(AppData.AppFlags.ShowNewOnShopAndSave);
                ObdeTecDatabase.Instance().SaveAppData(appData);

                // Hide the new icon imediatly
                if (newImage != null)
                {
                    newImage.IsVisible = false;
                }

                Rules rules = ObdeTecDatabase.Instance().GetRules();

                // The rule is read again at tap time, so a rules change since the page was built
                // decides whether the tap navigates.
                if ((rules.Function & (int)Rules.FunctionType.ShopAndSave) == (int)Rules.FunctionType.ShopAndSave)
                {
                    await Navigation.PushAsync(new ShopAndSaveGrouponPage());
                }
                else
                {
                    ignoreTaps = false;
                }
            }
        }

        /// <summary>
        /// Shows the earning period as local short dates. The start comes from
        /// Utils.GetStartEarningDate using the sign-up start and the earnings end date. This
        /// handler does not check ignoreTaps because it opens an alert and pushes no page.
        /// </summary>
        private async void OnPayoutTapped(object sender, EventArgs args)
        {
            var profile = ObdeTecDatabase.Instance().GetProfile();

            var startDate = Utils.GetStartEarningDate(profile.GetSignUpStartDate(), profile.GetEarningsEndDate());

            var message = String.Format(
                    AppConstants.StrSavingsEarnedFrom,
                    Utils.GetShortDate(startDate.ToLocalTime()),
                    Utils.GetShortDate(profile.GetEarningsEndDate().ToLocalTime()));

            await DisplayAlert(AppConstants.StrPayoutDate, message, AppConstants.StrOK);
        }

        private async void OnEarningTapped(object sender, EventArgs args)
        {
            if (ignoreTaps == true)
            {
                return;
            }

            ignoreTaps = true;

            await Navigation.PushAsync(new EarningsPage());
        }

        /// <summary>
        /// Rebuilds every data-driven label and the progress bar. The work is posted to the main
        /// thread so the UI is updated there whichever thread raised the observer event.
        /// </summary>
        void DisplayData()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Profile profile = ObdeTecDatabase.Instance().GetProfile();

                // Until a profile exists with a terms-accepted date, the page keeps the texts set
                // in the constructor.
                if (profile == null || profile.TCAcceptedDate == 0)
                {
                    return;
                }

                Rules rules = ObdeTecDatabase.Instance().GetRules();

                Amount amount = ObdeTecDatabase.Instance().GetAmount();

                AppData appData = ObdeTecDatabase.Instance().GetAppData();

                // Earnings are in cents. Shop savings for the cycle that ends at EarningsEndDate
                // are added to them.
                Int32 totalEarnings = amount.GetEarnings();

                // Earnings are in cents. Shop savings for the cycle that ends at EarningsEndDate
                // are added to them.
                totalEarnings += ShopAndSaveDatabase.Instance().GetCurrentBillCycleSavings(amount.EarningsEndDate);

                // With zero earnings and the lock screen off, the promo view is shown in place of
                // the earnings total.
                if ((totalEarnings == 0) && (appData.LockScreenOn == false))
                {
                    selectPromo.IsVisible = true;
                    earnings.IsVisible = false;
                }
                else
                {
                    selectPromo.IsVisible = false;
                    earnings.IsVisible = true;
                }

                // Splits the cents into dollars and cents. For example, 1205 gives "12" and "05",
                // because the "00" format pads the cents to two digits.
                Int32 dollars = totalEarnings / 100;
                Int32 cents = totalEarnings % 100;

                expectSavingsDollar.Text = dollars.ToString();
                expectSavingsCents.Text = cents.ToString("00");

                payout.Text = Utils.GetShortDate(profile.GetEarningsEndDate());

                if (Device.OS == TargetPlatform.Android)
                {
                    // The count is capped at the goal for the pace check and the goal comparison.
                    // For example, 25 swipes with a goal of 20 gives 20.
                    Int32 swipeCount = Math.Min(amount.SwipeCount, amount.SwipeGoal);

                    var start = Utils.GetStartEarningDate(profile.GetSignUpStartDate(), profile.GetEarningsEndDate());

                    var onpace = Utils.IsOnPace(amount.SwipeGoal, swipeCount, start, profile.GetEarningsEndDate(), Utils.TimeNow());

                    // Pace colours apply only when the profile can earn the lock-screen reward or
                    // a swipe amount exists, and the impression is also qualified. Otherwise the
                    // bar is dark gray.
                    bool canShowMessage = profile.CanEarnLockScreenReward() || amount.SwipeAmount > 0;
                    canShowMessage = canShowMessage && amount.ImpressionQualified;

                    // When the goal is reached with the lock screen on, the bar is green. In every
                    // other case the bar is red when behind pace, green when on pace, or dark gray
                    // when pace colours do not apply, and the lock-screen branches below give the
                    // same results.
                    if (canShowMessage && (swipeCount == amount.SwipeGoal) && appData.LockScreenOn)
                    {
                        swipeSaveProgress.BarFrontColor = AppConstants.GreenColor;
                    }
                    else if (appData.LockScreenOn)
                    {
                        if (canShowMessage)
                        {
                            if (!onpace)
                            {
                                swipeSaveProgress.BarFrontColor = AppConstants.RedColor;
                            }
                            else
                            {
                                swipeSaveProgress.BarFrontColor = AppConstants.GreenColor;
                            }
                        }
                        else
                        {
                            swipeSaveProgress.BarFrontColor = AppConstants.DarkGrayColor;
                        }
                    }
                    else
                    {
                        if (canShowMessage)
                        {
                            if (!onpace)
                            {
                                swipeSaveProgress.BarFrontColor = AppConstants.RedColor;
                            }
                            else
                            {
                                swipeSaveProgress.BarFrontColor = AppConstants.GreenColor;
                            }
                        }
                        else
                        {
                            swipeSaveProgress.BarFrontColor = AppConstants.DarkGrayColor;
                        }
                    }

                    // Progress uses the raw SwipeCount, not the capped value, so 25 swipes with a
                    // goal of 20 gives 1.25.
                    swipeSaveProgress.Progress = (Single)amount.SwipeCount / (Single)amount.SwipeGoal;

                    // When swipe-and-save is disabled in Rules, the subtitle reads unavailable and
                    // the bar is forced to dark gray. This overrides any pace colour chosen above.
                    if ((rules.Function & (int)Rules.FunctionType.SwipeAndSave) == (int)Rules.FunctionType.SwipeAndSave)
                    {
                        swipeSaveSubText.Text = String.Format(AppConstants.StrUnlockAndSave, Utils.GetStringFromAmountNoZero(amount.LockScreenCredit));
                    }
                    else
                    {
                        swipeSaveSubText.Text = AppConstants.StrUnavailable;
                        swipeSaveProgress.BarFrontColor = AppConstants.DarkGrayColor;
                    }
                }

                if ((rules.Function & (int)Rules.FunctionType.WatchAndSave) == (int)Rules.FunctionType.WatchAndSave && watchAndSaveGrid.IsVisible && ClientLog.Instance().CanWatchVideo())
                {
                    watchSaveSubText.Text = AppConstants.StrWatchCommericals;
                    watchSaveSubText.Text = AppConstants.StrComingSoon;
                }
                else
                {
                    watchSaveSubText.Text = AppConstants.StrNoVideoAvailable;
                }

                if((rules.Function & (int)Rules.FunctionType.ShopAndSave) == (int)Rules.FunctionType.ShopAndSave)
                {
                    shopSaveSubText.Text = AppConstants.StrShopAndSave;
                    shopSaveSubText.Text = AppConstants.StrShopSaveSubText;
                }
                else
                {
                    shopSaveSubText.Text = AppConstants.StrComingSoon;
                }

                // Update answer and save text
                EnableAnswerAndSave();
            });
        }

        private void SetupToolbar()
        {
            ToolbarItems.Clear();

            // The only toolbar button is settings, which calls ToolbarNavigate with command 0 and
            // opens AboutPage.
            ToolbarItems.Add(new ToolbarItem()
            {
                Icon = "action_bar_button_settings.png",
                Order = ToolbarItemOrder.Primary,
                Command = new Command(() => ToolbarNavigate(0))
            });
        }

        /// <summary>
        /// Uses the same ignoreTaps gate as the row taps, so a toolbar tap and a row tap cannot
        /// both push a page before this page reappears.
        /// </summary>
        private async void ToolbarNavigate(int command)
        {
            if (ignoreTaps == true)
            {
                return;
            }

            ignoreTaps = true;

            if (command == 0)
            {
                await Navigation.PushAsync(new AboutPage());
            }
        }

        /// <summary>
        /// Public, so it can also be called from outside DisplayData to update the survey text by
        /// itself.
        /// </summary>
        public void EnableAnswerAndSave()
        {
            if (PollfishHelper.Instance().IsSurveyAvailable())
            {
                answerSaveSubText.Text = AppConstants.StrCompleteSurvey;
            }
            else
            {
                answerSaveSubText.Text = AppConstants.StrNoSurveyAvailable;
            }
        }

        /// <summary>
        /// Builds the swipe row on a 3x3 grid. The icon spans column 0 over rows 0-1, the title and
        /// subtitle sit in column 1, and the chevron spans column 2 over rows 0-1. The progress bar
        /// takes column 1 of row 2. Each Add call takes (left, right, top, bottom) with exclusive
        /// right and bottom ends.
        /// </summary>
        private Grid AddSwipeAndSave()
        {
            Grid grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },

                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto},
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto },
                },

                ColumnSpacing = 0,
                RowSpacing = 0,

                Padding = new Thickness(0, 2, 0, 10)
            };

            grid.Children.Add(new Image
            {
                Source = "home_icon_swipe",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            }, 0, 1, 0, 2);

            grid.Children.Add(new Label
            {
                Text = AppConstants.StrSwipeAndSave,
                TextColor = AppConstants.BlueColor,
                FontSize = AppConstants.TextMedium,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            }, 1, 0);

            grid.Children.Add(new Image
            {
                Source = "chevron"
            }, 2, 3, 0, 2);

            // Stored in a field so DisplayData can replace the unlock text with the credit amount
            // or with the unavailable text.
            swipeSaveSubText = new Label
            {
                Text = AppConstants.StrUnlockAndSave,
                TextColor = Color.Black,
                FontSize = AppConstants.TextSmall,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            grid.Children.Add(swipeSaveSubText, 1, 1);

            swipeSaveProgress = new ProgressSwipeSave
            {
                BarFrontColor = AppConstants.RedColor,
                BarBackColor = AppConstants.BarColor,
                CornerRadius = 0,
                HeightRequest = 4,
            };

            grid.Children.Add(swipeSaveProgress, 1, 2, 2, 3);

            return grid;
        }

        /// <summary>
        /// Builds a standard row with the same column layout as the swipe row. The third row has a
        /// fixed height of 10 and holds the optional separator across all three columns. The
        /// subtitle label is returned through subText so the caller can keep it for later updates.
        /// </summary>
        private Grid AddOther(string icon, string line1, string line2, ref Label subText, bool seperator = true, bool enabled = true, bool newIcon = false)
        {
            Grid grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(10, GridUnitType.Absolute) }
                },

                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto},
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto }
                },

                ColumnSpacing = 0,
                RowSpacing = 0,

                Padding = new Thickness(0, 4, 0, 0)
            };

            grid.Children.Add(new Image
            {
                Source = icon,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            }, 0, 1, 0, 2);

            grid.Children.Add(new Label
            {
                Text = line1,
                TextColor = AppConstants.BlueColor,
                FontSize = AppConstants.TextMedium,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            }, 1, 0);

            // The badge is placed only on an enabled row. It sits next to the chevron in a
            // horizontal stack that takes the chevron's cell.
            if (enabled && newIcon)
            {
                newImage = new Image { Source = "new_icon" };

                StackLayout stack = new StackLayout { Orientation = StackOrientation.Horizontal };
                stack.Children.Add(newImage);
                stack.Children.Add(new Image { Source = "chevron" });

                grid.Children.Add(stack, 2, 3, 0, 2);
            }
            else
            {
                grid.Children.Add(new Image { Source = "chevron" }, 2, 3, 0, 2);
            }

            subText = new Label
            {
                Text = line2,
                TextColor = Color.Black,
                FontSize = AppConstants.TextSmall,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            grid.Children.Add(subText, 1, 1);

            if (seperator)
            {
                Separator separator = new Separator
                {
                    VerticalOptions = LayoutOptions.End,
                    Thickness = 0.5,
                    StrokeType = StrokeType.Solid,
                    Color = Color.Silver,
                };

                grid.Children.Add(separator, 0, 3, 2, 3);
            }

            return grid;
        }

        /// <summary>
        /// Android callback for checkLimitAdTrackingEnabled, and it may run off the main thread, so
        /// navigation is posted to the main thread. A false result applies the same terms-version
        /// check as the iOS path; a true result pushes nothing and reopens taps.
        /// </summary>
        void OnLimitAdTrackingChecked(bool result)
        {
            if (result == false)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    Profile profile = ObdeTecDatabase.Instance().GetProfile();
                    Rules rules = ObdeTecDatabase.Instance().GetRules();

                    if (profile.PFTCAcceptedVersion == 0 || profile.PFTCAcceptedVersion != rules.PollFishTCVersion)
                    {
                        await Navigation.PushAsync(new TermsConditionsPollfishPage());
                    }
                    else
                    {
                        await Navigation.PushAsync(new AnswerAndSavePage());
                    }
                });
            }
            else
            {
                ignoreTaps = false;
            }
        }
    }
}
