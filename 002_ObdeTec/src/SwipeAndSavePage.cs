/*
 * Shows the user's progress toward a swipe goal and what they can earn from it, using profile,
 * rules, amount and app data read from the ObdeTecDatabase singleton. The constructor records a
 * page-view metric and wires the two buttons. OnAppearing subscribes DisplayData to the database's
 * change observers, renders once and rebuilds the toolbar; OnDisappearing removes that
 * subscription. DisplayData sets the bar color, message and labels in a fixed order, so later
 * blocks override earlier ones. GetSaveCycleStart formats the cycle start date shown when the user
 * is not earning.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ObdeTec.Data;

namespace ObdeTec
{
	public partial class SwipeAndSavePage : ContentPage
	{				
		/// <summary>
		/// Must be assigned before the show-how button is clicked, because OnShowMeHowClicked
		/// invokes it directly.
		/// </summary>
		public Action showFakeLockScreen; // this is set by the Android SwipeAndSavePageRenderer

		public SwipeAndSavePage ()
		{
			InitializeComponent ();
			ClientLog.Instance().RecordMetric(AppConstants.MetricPageViewed, "{\"name\":\"SwipeAndSave\"}", Metric.eFlags.SendBuddy);
			learnMore.Clicked += OnLearnMoreClicked;
			showHowWorks.Clicked += OnShowMeHowClicked;
		}

		public async void OnLearnMoreClicked(int data)
		{
			var brAmount = ObdeTecDatabase.Instance().GetAmount();
			// The alert text is filled with the swipe goal and the lock-screen credit amount.
			await DisplayAlert(null, string.Format(AppConstants.StrThroughtoutDay, brAmount.SwipeGoal.ToString(), Utils.GetStringFromAmountNoZero(brAmount.LockScreenCredit)), AppConstants.StrOK);
		}

		public void OnShowMeHowClicked(int data)
		{
			showFakeLockScreen ();
		}

		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			// subscribes to data changed events
			ObdeTecDatabase.Instance().DataChangedObservers += DisplayData;

			// Render now, because subscribing alone does not update the page until the next data
			// change.
			DisplayData();	
			SetupToolbar();

		}

		protected override void OnDisappearing ()
		{
			// unsubscribe from data changed
			base.OnDisappearing ();
			// Removing the handler stops updates to a hidden page, and because OnAppearing adds it
			// again on every appearance, it also keeps handlers from piling up.
			ObdeTecDatabase.Instance().DataChangedObservers -= DisplayData;		
		}


		void DisplayData()
		{
			// All label and bar changes are queued onto the main thread, so DisplayData can be
			// called from any thread.
			Device.BeginInvokeOnMainThread (() => {

				var userprofile = ObdeTecDatabase.Instance().GetProfile();
				var brrule = ObdeTecDatabase.Instance().GetRules();			
				var brAmount = ObdeTecDatabase.Instance().GetAmount ();
				var appdata = ObdeTecDatabase.Instance().GetAppData();

				// update progress
				var swipeCount = Math.Min (brAmount.SwipeCount, brAmount.SwipeGoal);
				var sincePayoutDate = Utils.GetStartEarningDate(userprofile.GetSignUpStartDate(), userprofile.GetEarningsEndDate());
				var isOnPace = Utils.IsOnPace(brAmount.SwipeGoal, swipeCount, sincePayoutDate, userprofile.GetEarningsEndDate(), Utils.TimeNow()); 
			
				// Reset the header, colors and visibility on every run, because the not-earning
				// and unavailable blocks below hide or recolor them and would otherwise stay that
				// way after the state changes.
				progressBarLabel.Text = AppConstants.StrProgressBar;					
 
				percentageLabel.TextColor = AppConstants.LightGrayColor;

				swipeCounterLabel.IsVisible = true;
				payoutDateLabel.IsVisible = true;
				progressMessageLabel.IsVisible = true;

				// A user earns if the profile allows lock-screen rewards or some swipe amount
				// already exists, and in both cases only while impression-qualified.
				var shouldEarnRewards = userprofile.CanEarnLockScreenReward() || brAmount.SwipeAmount > 0;	                    
				shouldEarnRewards = shouldEarnRewards && brAmount.ImpressionQualified; // must be [re] qualified for lockscreen

				// handle messages in message box
				if (swipeCount == brAmount.SwipeGoal && appdata.LockScreenOn && shouldEarnRewards)
				{
					// The goal was reached with the lock screen on and earning active, so the
					// success message wins over the pace colors.
					swipeSaveProgress.BarFrontColor = AppConstants.GreenColor;
					progressMessageLabel.Text = string.Format(AppConstants.StrYouDidIt, brAmount.SwipeGoal.ToString());
					progressMessageLabel.TextColor = AppConstants.GreenColor;
				}
				else if (appdata.LockScreenOn)
				{
					// With the lock screen on, earning users get red when behind pace and green
					// when on pace, and others get a gray next-cycle message.
					if (shouldEarnRewards) 
					{						
						if (!isOnPace)
						{
							swipeSaveProgress.BarFrontColor = AppConstants.RedColor;
							progressMessageLabel.Text = string.Format(AppConstants.StrRedMeans, Utils.GetStringFromAmountNoZero(brAmount.LockScreenCredit));
							progressMessageLabel.TextColor = AppConstants.RedColor;
						}
						else
						{
							swipeSaveProgress.BarFrontColor = AppConstants.GreenColor;
							progressMessageLabel.Text = string.Format(AppConstants.StrGreenMeans, Utils.GetStringFromAmountNoZero(brAmount.LockScreenCredit));
							progressMessageLabel.TextColor = AppConstants.GreenColor;
						}
					}
					else
					{
						progressMessageLabel.Text = string.Format(AppConstants.StrYouWillEarnFromNextCycle, Utils.GetStringFromAmountNoZero(brAmount.LockScreenCredit), GetSaveCycleStart(false));
						progressMessageLabel.TextColor = AppConstants.DarkGrayColor;
						swipeSaveProgress.BarFrontColor = AppConstants.DarkGrayColor;
					}						
				}
				else
				{
					// With the lock screen off, the bar still shows pace, but the message always
					// states the daily credit.
					if (shouldEarnRewards) 
					{
						if (!isOnPace)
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

					// for just the phone with lockscreen off, show your daily-credit (LockScreenCredit)
					progressMessageLabel.Text = string.Format(AppConstants.StrYouCanSave, Utils.GetStringFromAmountNoZero (brAmount.LockScreenCredit));
					progressMessageLabel.TextColor = AppConstants.DarkGrayColor;
				}

				if (brAmount.SwipeCount == 0 && appdata.LockScreenOn)
				{
					// Zero swipes with the lock screen on replaces whichever message was chosen
					// above.
					progressMessageLabel.Text = string.Format(AppConstants.StrSwipesZero, Utils.GetStringFromAmountNoZero (brAmount.LockScreenCredit));
					progressMessageLabel.TextColor = AppConstants.DarkGrayColor;
				}

				// Draw progress bar
				var progress = (float)swipeCount / (float)brAmount.SwipeGoal;
				// The progress uses the capped count, so 57 swipes against a goal of 50 show 100%
				// while the counter shows 57/50; the int cast truncates, so 1 of 3 gives 33%.
				percentageLabel.Text = ((int)(progress * 100)).ToString()+"%";				
				swipeSaveProgress.Progress = progress;
				swipeCounterLabel.Text = brAmount.SwipeCount + "/" + brAmount.SwipeGoal;
							
				// ex:  "December 21 payout"
				payoutDateLabel.Text = string.Format(AppConstants.StrPayout, Utils.GetShortDate(userprofile.GetEarningsEndDate()));

				// display start date
				if (!shouldEarnRewards)
				{
					// This runs after the progress text is set, so the start-date header replaces
					// the default header.
					progressBarLabel.Text = string.Format(AppConstants.StrStartSaving, GetSaveCycleStart(true));
					percentageLabel.TextColor = Color.White;
					swipeCounterLabel.IsVisible = false;
					payoutDateLabel.IsVisible = false;
				}

				// (paused) no access to locked screen
				if ((brrule.Function & (int)Rules.FunctionType.SwipeAndSave) != (int)Rules.FunctionType.SwipeAndSave)
				{
					// The mask keeps only the SwipeAndSave bits of Function; if any of them is
					// clear, this block overrides every earlier choice.
					progressBarLabel.Text = AppConstants.StrUnavailable;					
					percentageLabel.TextColor = Color.White;
					swipeCounterLabel.IsVisible = false;
					payoutDateLabel.IsVisible = false;
					progressMessageLabel.IsVisible = false;
					swipeSaveProgress.BarFrontColor = AppConstants.DarkGrayColor;
				}

			});
		}

		void SetupToolbar()
		{			
			// Clearing first keeps repeated OnAppearing calls from adding duplicate settings
			// buttons.
			ToolbarItems.Clear();
			// Add ToolbarItem that opens the settings page.
			ToolbarItems.Add(new ToolbarItem
				{
					Icon = "action_bar_button_settings.png",
					Order = ToolbarItemOrder.Primary,

					Command = new Command(async () => 
						{						
							await this.Navigation.PushAsync(new AboutPage());			
						}),
				});
		}



		/// <summary>
		/// Eligible users get the start of the current earnings period; others get the start of the
		/// period ending at the end date from Utils.GetEarningsEndDate. shortdate picks the short
		/// format, used in the header, over the long-month format, used in the message.
		/// </summary>
		string GetSaveCycleStart(bool shortdate=false) 
		{
			var userprofile = ObdeTecDatabase.Instance().GetProfile();
			var brAmount = ObdeTecDatabase.Instance().GetAmount ();
			var lockScreenEligible = userprofile.CanEarnLockScreenReward ();
			lockScreenEligible = lockScreenEligible && brAmount.ImpressionQualified; // must be [re] qualified for lockscreen
		
			if(lockScreenEligible)
			{
				var date = Utils.GetStartEarningDate(userprofile.GetSignUpStartDate(), userprofile.GetEarningsEndDate());				
				if (shortdate) return Utils.GetShortDate(date.ToLocalTime());
				return Utils.GetShortDateLongMonth (date.ToLocalTime ());
			}
			else
			{
				var date = Utils.GetEarningsEndDate(userprofile.GetSignUpStartDate(), userprofile.GetEarningsEndDate());
				date = Utils.GetStartEarningDate(userprofile.GetSignUpStartDate(), date);
				if (shortdate) return Utils.GetShortDate(date.ToLocalTime());
				return Utils.GetShortDateLongMonth (date.ToLocalTime ());
			}

		}
	}
}
