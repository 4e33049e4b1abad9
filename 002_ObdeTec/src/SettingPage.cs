/*
 * Builds a settings screen whose rows exist only on Android: a header, check boxes for
 * swipe-and-save, weather and clock, and a tappable row that opens content settings. The
 * constructor reads stored app data, amount and rules from the database singleton to set each
 * box's first state, then attaches handlers. Toggle handlers reload app data from the database,
 * write changes back, and report them to the owner through the public callback fields. Weather and
 * clock boxes are enabled only while the swipe-and-save box is checked.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

using ObdeTec.Data;

namespace ObdeTec
{
    public class SettingPage : ContentPage
    {
        bool ignoreTaps = false; // used to prevent double taps from pushing out two pages
        /// <summary>
        /// Read and cleared only by OnLockScreenChanged; starts false.
        /// </summary>
        bool ignoreLockScreenChange = false;
        /// <summary>
        /// Gate read by OnContentSettingsTapped; while false the content settings row ignores taps.
        /// </summary>
        bool contentSettingsEnabled = true;
        /// <summary>
        /// Invoked without a null check to show the result message after a swipe-and-save toggle,
        /// so it must be assigned before the box can change.
        /// </summary>
        public System.Action<string> showPopupCallback;
        /// <summary>
        /// Awaited when the user toggles swipe-and-save while it is stored as on; a true result
        /// lets the change stand, false makes the handler re-check the box. Also called without a
        /// null check.
        /// </summary>
        public System.Func<string, Task<bool>> keepSavingPrompt;
        /// <summary>
        /// Optional; called with the new clock setting only when non-null.
        /// </summary>
        public System.Action<bool> showClock;
        /// <summary>
        /// Optional; called with the new weather setting only when non-null.
        /// </summary>
        public System.Action<bool> showWeather;
        /// <summary>
        /// These three stay null on non-Android platforms because the constructor creates them only
        /// inside the Android branch.
        /// </summary>
        CheckBox simpleSaveCheckBox;
        CheckBox displayWeatherCheckBox;
        CheckBox displayClockCheckBox;

        public SettingPage()
        {
            Title = AppConstants.StrSettings;

            var scrollView = new ScrollView();
            var stackLayout = new StackLayout
            {
                Spacing = 0,
                Padding = 10,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            scrollView.Content = stackLayout;

            // Read once to seed the initial check states and the credit amount shown in the
            // swipe-and-save description.
            AppData appData = ObdeTecDatabase.Instance().GetAppData();
            Amount amount = ObdeTecDatabase.Instance().GetAmount();
            Rules rules = ObdeTecDatabase.Instance().GetRules();

            // On every other platform the stack layout stays empty, leaving a blank scrolling
            // page.
            if (Device.OS == TargetPlatform.Android)
            {
                AddHeader("home_icon_swipe", AppConstants.StrSimpleSaveSettings, stackLayout);
                // Passing null as the action makes the detail line a plain label rather than a
                // link.
                simpleSaveCheckBox = AddCheckBox(AppConstants.StrSwipeAndSave, string.Format(AppConstants.StrSimpleSaveDetail, Utils.GetStringFromAmountNoZero(amount.LockScreenCredit)), stackLayout, null);
                simpleSaveCheckBox.Checked = appData.LockScreenOn;
                // Bit test on the rules' function mask: the AND keeps only the SwipeAndSave bit,
                // so the result equals the flag only when that bit is set. For example, a mask
                // with other bits but not this one ANDs to 0, which differs from the flag, so the
                // box is disabled.
                if ((int)Rules.FunctionType.SwipeAndSave != (rules.Function & (int)Rules.FunctionType.SwipeAndSave))
                {
                    simpleSaveCheckBox.IsEnabled = false;
                }
                // Subscribing after Checked is assigned keeps the initial value from firing the
                // handler, which would otherwise prompt or show a popup while the page is built;
                // the weather and clock boxes follow the same order.
                simpleSaveCheckBox.CheckedChanged += OnLockScreenChanged;

                // OnOpenWeatherLink is passed as the action, so the detail text becomes a
                // clickable link label.
                displayWeatherCheckBox = AddCheckBox(AppConstants.StrDisplayWeather, AppConstants.StrDisplayWeatherDetail + AppConstants.StrWeatherProvidedBy, stackLayout, OnOpenWeatherLink);
                displayWeatherCheckBox.Checked = appData.DisplayWeather;
                displayWeatherCheckBox.CheckedChanged += OnWeatherChanged;
                displayClockCheckBox = AddCheckBox(AppConstants.StrDisplayClock, AppConstants.StrDisplayClockDetail, stackLayout, null);
                displayClockCheckBox.Checked = appData.DisplayClock;
                displayClockCheckBox.CheckedChanged += OnClockChanged;
                AddChevronRow(AppConstants.StrContentSettings, AppConstants.StrContentSettingsDetail, OnContentSettingsTapped, stackLayout);
                // Same rule that OnLockScreenChanged applies at its end: weather and clock can
                // only be changed while swipe-and-save is on.
                if (!appData.LockScreenOn)
                {
                    displayWeatherCheckBox.IsEnabled = false;
                    displayClockCheckBox.IsEnabled = false;
                }
            }

            Content = scrollView;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Resetting here re-enables the content settings row once the pushed page is popped
            // and this page shows again.
            ignoreTaps = false;
        }

        async void OnContentSettingsTapped(object sender, EventArgs args)
        {
            if ((ignoreTaps) || (!contentSettingsEnabled))
            {
                return;
            }
            // Set before the await so a second tap arriving while the push is in progress returns
            // early.
            ignoreTaps = true;

            await Navigation.PushAsync(new ContentSettingsPage());
        }

        /// <summary>
        /// Handles each swipe-and-save toggle. The direction comes from the stored LockScreenOn
        /// value, not from the event's bool: stored on means the user is switching it off and must
        /// confirm through keepSavingPrompt; stored off means switching it on with no prompt.
        /// </summary>
        async void OnLockScreenChanged(object sender, bool e)
        {
            // While ignoreLockScreenChange is true, exactly one change event is dropped and the flag is cleared.
            if (ignoreLockScreenChange)
            {
                ignoreLockScreenChange = false;
                return;
            }
            bool checkboxStatus = true;
            AppData appData = ObdeTecDatabase.Instance().GetAppData();
            if (appData.LockScreenOn)
            {
                Amount amount = ObdeTecDatabase.Instance().GetAmount();
                string msg = string.Format(AppConstants.StrSwipeAlertBody, Utils.GetStringFromAmountNoZero(amount.LockScreenCredit));
                checkboxStatus = await keepSavingPrompt(msg);
            }
            if (checkboxStatus)
            {
                // Here turnLockScreenOff equals the stored state, so true means the user is
                // switching the feature off.
                bool turnLockScreenOff = appData.LockScreenOn;
                Amount amount = ObdeTecDatabase.Instance().GetAmount();
                if (!turnLockScreenOff)
                {
                    Profile profile = ObdeTecDatabase.Instance().GetProfile();
                    // Counts as in time only when both the profile's reward check and the amount's
                    // impression flag hold; if either fails the popup instead names the credit
                    // amount and the next start date.
                    bool isInTime = profile.CanEarnLockScreenReward();
                    isInTime = isInTime && (amount.ImpressionQualified);
                    if (isInTime)
                    {
                        showPopupCallback(string.Format(AppConstants.StrEnableSwipeAndSaveWithinTime, Utils.GetShortDateLongMonth(profile.GetEarningsEndDate().ToLocalTime())));
                    }
                    else
                    {
                        // The next earning start is derived from the sign-up start and an earnings
                        // end date computed from both profile dates; dates are converted to local
                        // time only for display.
                        DateTime earningsEndDate = Utils.GetEarningsEndDate(profile.GetSignUpStartDate(), profile.GetEarningsEndDate());
                        DateTime nextStartDate = Utils.GetStartEarningDate(profile.GetSignUpStartDate(), earningsEndDate);
                        showPopupCallback(string.Format(AppConstants.StrEnableSwipeAndSaveOutsideTime, Utils.GetStringFromAmountNoZero(amount.LockScreenCredit), Utils.GetShortDateLongMonth(nextStartDate.ToLocalTime())));
                    }
                    ClientLog.Instance().LockScreenTurnedOn(true);
                }
                else
                {
                    Profile profile = ObdeTecDatabase.Instance().GetProfile();
                    DateTime earningsEndDate = Utils.GetEarningsEndDate(profile.GetSignUpStartDate(), profile.GetEarningsEndDate());
                    DateTime nextStartDate = Utils.GetStartEarningDate(profile.GetSignUpStartDate(), earningsEndDate);
                    showPopupCallback(string.Format(AppConstants.StrDisabledSwipeAndSave, Utils.GetStringFromAmountNoZero(amount.LockScreenCredit), Utils.GetShortDateLongMonth(nextStartDate.ToLocalTime())));
                    ClientLog.Instance().LockScreenTurnedOff();
                }
            }
            else
            {
                //cancel the checkbox change.
                simpleSaveCheckBox.CheckedChanged -= OnLockScreenChanged;
                // The handler is detached around this assignment so that re-checking the box does
                // not re-enter this method and prompt again.
                simpleSaveCheckBox.Checked = true;
                simpleSaveCheckBox.CheckedChanged += OnLockScreenChanged;
            }
            // Reads the checkbox after any revert, so the metric reports the final state as a JSON
            // body such as {"state":"off"}.
            ClientLog.Instance().RecordMetric(AppConstants.MetricLockScreenStatus, "{\"state\":\"" + (simpleSaveCheckBox.Checked ? "on" : "off") + "\"}", ObdeTec.Data.Metric.eFlags.SendBuddy);

            // Weather and clock follow the swipe box: unchecked disables both, checked enables
            // both.
            if (!simpleSaveCheckBox.Checked)
            {
                displayWeatherCheckBox.IsEnabled = false;
                displayClockCheckBox.IsEnabled = false;
            }
            else
            {
                displayWeatherCheckBox.IsEnabled = true;
                displayClockCheckBox.IsEnabled = true;
            }
        }

        /// <summary>
        /// Writes only when the new value differs from the stored one, so a repeated event neither
        /// notifies showWeather nor saves.
        /// </summary>
        void OnWeatherChanged(object sender, bool e)
        {
            AppData appData = ObdeTecDatabase.Instance().GetAppData();

            if (appData.DisplayWeather != e)
            {
                appData.DisplayWeather = e;
                if (null != showWeather)
                {
                    showWeather(appData.DisplayWeather);
                }
                ObdeTecDatabase.Instance().SaveAppData(appData);
            }
         }

        /// <summary>
        /// Unlike the weather handler this always notifies and saves, even if the value is
        /// unchanged.
        /// </summary>
        void OnClockChanged(object sender, bool e)
        {
            AppData appData = ObdeTecDatabase.Instance().GetAppData();

            appData.DisplayClock = e;
            if (null != showClock)
            {
                showClock(appData.DisplayClock);
            }
            ObdeTecDatabase.Instance().SaveAppData(appData);
        }

        /// <summary>
        /// Persists the new value as AllowGPRSDataUsage in the stored app data.
        /// </summary>
        void OnDataUsageChanged(object sender, bool e)
        {
            AppData appData = ObdeTecDatabase.Instance().GetAppData();

            appData.AllowGPRSDataUsage = e;
            ObdeTecDatabase.Instance().SaveAppData(appData);
        }

        /// <summary>
        /// Header row: a two-by-two grid with the icon and label in row 0 and a separator spanning
        /// both columns in the fixed 10-unit row 1.
        /// </summary>
        void AddHeader(string icon, string label, StackLayout stackLayout)
        {
            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(10) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };

            grid.Children.Add(
                new Image
                {
                    Source = icon,
                    HeightRequest = 40,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                }, 0, 0);
            grid.Children.Add(
                new Label
                {
                    Text = label,
                    TextColor = AppConstants.DarkGrayColor,
                    FontSize = AppConstants.TextLarge,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                }, 1, 0);
            // This Add overload takes left, right, top, bottom, so 0,2,1,2 spans columns 0 and 1
            // in row 1.
            grid.Children.Add(
                new Separator
                {
                    Thickness = 0.5,
                    StrokeType = StrokeType.Solid,
                    Color = Color.Silver
                }, 0, 2, 1, 2);

            stackLayout.Children.Add(grid);
        }

        /// <summary>
        /// Builds one check box row: title and box in row 0, detail text across both columns in row
        /// 1, separator in the 10-unit row 2. Returns the box so the caller can set its state
        /// before subscribing.
        /// </summary>
        CheckBox AddCheckBox(string line1, string line2, StackLayout stackLayout, System.Action<int> action=null)
        {
            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(10) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            grid.Children.Add(
                new Label
                {
                    Text = line1,
                    TextColor = AppConstants.DarkGrayColor,
                    FontSize = AppConstants.TextMedium
                }, 0, 0);

            var checkBox = new CheckBox
            {
                HorizontalOptions = LayoutOptions.End
            };
            grid.Children.Add(checkBox, 1, 0);

            // With an action the detail becomes a LinkLabel whose Clicked event is wired to that
            // action.
            if (action != null)
            {
                var label = new LinkLabel
                {
                    Text = line2,
                    TextColor = AppConstants.LightGrayColor,
                    FontSize = AppConstants.TextSmall,
                };

                label.Clicked += action;

                grid.Children.Add(label, 0, 2, 1, 2);
            }
            else
                grid.Children.Add(
                    new Label
                    {
                        Text = line2,
                        TextColor = AppConstants.LightGrayColor,
                        FontSize = AppConstants.TextSmall
                    }, 0, 2, 1, 2);

            grid.Children.Add(
               new Separator
               {
                   Thickness = 0.5,
                   StrokeType = StrokeType.Solid,
                   Color = Color.Silver
               }, 0, 2, 2, 3);

            stackLayout.Children.Add(grid);

            return checkBox;
        }

        /// <summary>
        /// Same three-row layout as AddCheckBox but with a chevron image where the box would be;
        /// the tap recognizer sits on the whole grid, so tapping anywhere in the row raises
        /// eventHandler.
        /// </summary>
        Image AddChevronRow(string line1, string line2, EventHandler eventHandler, StackLayout stackLayout)
        {
            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(10) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition {Width = GridLength.Auto}
                }
            };
                
            grid.Children.Add(
                new Label
                {
                    Text = line1,
                    TextColor = AppConstants.DarkGrayColor,
                    FontSize = AppConstants.TextMedium
                }, 0, 0);
            
            var chevronImage = new Image
            {
                Source = "chevron",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            grid.Children.Add(chevronImage, 1, 0);

            grid.Children.Add(
                new Label
                {
                    Text = line2,
                    TextColor = AppConstants.LightGrayColor,
                    FontSize = AppConstants.TextSmall
                }, 0, 2, 1, 2);

            grid.Children.Add(
                new Separator
                {
                    Thickness = 0.5,
                    StrokeType = StrokeType.Solid,
                    Color = Color.Silver
                }, 0, 2, 2, 3);

            stackLayout.Children.Add(grid);

            var gesture = new TapGestureRecognizer();
            gesture.Tapped += eventHandler;
            grid.GestureRecognizers.Add(gesture);

            return chevronImage;
        }

        /// <summary>
        /// The int argument from the link label is ignored; the weather provider's site is opened
        /// through the platform's URI handler.
        /// </summary>
        public void OnOpenWeatherLink(int i)
        {
            Device.OpenUri(new Uri("http://openweathermap.org"));
        }
    }
}
