/*
 * Shows the user's survey earnings and a take-survey button whose text, color and enabled state
 * follow survey availability. The survey availability, completion and eligibility callbacks and
 * DisplayData post their UI changes to the main thread. While the page is visible, it redraws
 * through DisplayData whenever the database raises its data-changed event and, on iOS, when the
 * "OnPollFishInit" message arrives. Both subscriptions are added in OnAppearing and removed in
 * OnDisappearing. A tap reaches showSurveyCallback only after the airplane-mode and connection
 * checks, and on iOS only when IsAdvertisingTrackingEnabled returns true.
 */
using ObdeTec.Data;
using System;
using Xamarin.Forms;

namespace ObdeTec
{
	public partial class AnswerAndSavePage : ContentPage
	{
		/// <summary>
		/// Stops a second no-connection alert and pop if OnAppearing runs again while the first
		/// alert or pop is still awaited.
		/// </summary>
		private bool alertDisplayed;

		/// <summary>
		/// Both delegates must be assigned before the button is tapped, since
		/// OnTakeSurveyButtonClicked invokes them with no null check.
		/// </summary>
		public Action showSurveyCallback;
		public Func<bool> IsAdvertisingTrackingEnabled;

		public AnswerAndSavePage()
		{
			InitializeComponent();

			ClientLog.Instance().RecordMetric(AppConstants.MetricPageViewed, "{\"name\":\"AnswerAndSave\"}", Metric.eFlags.SendBuddy);
			SetupToolbar();


			// Spinner visibility matters beyond looks: EnableTakeSurveyButton(false) reads it to
			// choose between the "checking" and "no survey" texts.
			if (!PollfishHelper.Instance().IsSurveyAvailable())
			{
				activityIndicator.IsRunning = true;
				activityIndicator.IsVisible = true;
			}

			NavigationPage.SetBackButtonTitle(this, AppConstants.StrAppBarBack);

			DisplayData();
		}
                
		protected async override void OnAppearing()
		{
			base.OnAppearing();
			ObdeTecDatabase.Instance().DataChangedObservers += DisplayData;
			// The button starts disabled on every appearance; the DisplayData update posted below
			// re-enables it only if a survey is available.
			takeSurveyButton.BackgroundColor = AppConstants.LightGrayColor;
			takeSurveyButton.IsEnabled = false;

			if (!DependencyService.Get<INetworkUtils>().IsConnectionAvailable())
			{
				if (!alertDisplayed)
				{
					alertDisplayed = true;
					await DisplayAlert(AppConstants.StrNoConnectionTitle, AppConstants.StrNoConnectionBody, AppConstants.StrOK);
					// The page closes itself once the alert is dismissed, and the guard is cleared
					// after the pop completes.
					await Navigation.PopAsync();
					alertDisplayed = false;
				}
			}
			else
			{
				DisplayData();
				if (Device.OS == TargetPlatform.iOS)
				{
					MessagingCenter.Subscribe<PollfishHelper>(this, "OnPollFishInit", OnPollFishInit);
				}
			}
		}

		protected override void OnDisappearing()
		{
			ObdeTecDatabase.Instance().DataChangedObservers -= DisplayData;
			if (Device.OS == TargetPlatform.iOS)
			{
				MessagingCenter.Unsubscribe<PollfishHelper>(this, "OnPollFishInit");
			}
			base.OnDisappearing();
		}

		public void OnPollFishInit(PollfishHelper obj)
		{
			DisplayData();
		}

		public async void OnTakeSurveyButtonClicked(object sender, EventArgs args)
		{
			if (DependencyService.Get<INetworkUtils>().IsAirplaneModeOn())
			{
				await DisplayAlert(AppConstants.StrAirplanModeTitle, AppConstants.StrAirplanModeBody, AppConstants.StrOK);
			}
			else if (!DependencyService.Get<INetworkUtils>().IsConnectionAvailable())
			{
				await DisplayAlert(AppConstants.StrNoConnectionTitle, AppConstants.StrNoConnectionBody, AppConstants.StrOK);

			}
			else
			{
				if (Device.OS == TargetPlatform.iOS)
				{
					if (IsAdvertisingTrackingEnabled())
					{
						showSurveyCallback();
					}
				}
				else
				{
					showSurveyCallback();
				}
			}
		}

		public void PollfishSurveyComplete(int amount)
		{
			ClientLog.Instance().IncrementSurveyAmount(amount);
			// The amount is sent twice, once as a metric and once as metadata, both with the same
			// JSON shape.
			ClientLog.Instance().RecordMetric(AppConstants.MetricSurveyCompleted, "{\"amount\":\"" + amount+ "\"}", Metric.eFlags.SendBuddy);
			ClientLog.Instance().RecordMetaData(AppConstants.MetricSurveyCompleted, "{\"amount\":\"" + amount + "\"}");

			// With the spinner normally hidden by now, the disabled button reads "no survey
			// available".
			EnableTakeSurveyButton(false);
		}

		public void PollfishSurveyReceived(int surveyPrice)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				activityIndicator.IsRunning = false;
				activityIndicator.IsVisible = false;
			});
			// Queued after the spinner-hiding action, so when no survey turns out to be ready,
			// EnableTakeSurveyButton sees the spinner hidden and shows "no survey available".
			DisplayData();
		}

		public void PollfishSurveyNotAvailable()
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				// DisplayData, called next, disables the button, which writes this same text again
				// because the spinner is hidden by then.
				takeSurveyButton.Text = AppConstants.StrNoSurveyAvailable;
				activityIndicator.IsRunning = false;
				activityIndicator.IsVisible = false;
			});
			DisplayData();
		}

		public void UserNotEligible()
		{
			Device.BeginInvokeOnMainThread(async () =>
			{
				activityIndicator.IsRunning = false;
				activityIndicator.IsVisible = false;

				await DisplayAlert(AppConstants.StrDoNotQualifyHeader, AppConstants.StrDoNotQualifyBody, AppConstants.StrOK);
			});
			// Runs right away while the alert action is still queued, so the button is disabled
			// before the user sees the alert.
			EnableTakeSurveyButton(false);
		}

		public void DisplayData()
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				Amount model = ObdeTecDatabase.Instance().GetAmount();
				savingLabel.Text = Utils.GetStringFromAmount(model.SurveyAmount);
				// The "earn every survey" prompt shows only while saved earnings are exactly zero;
				// any positive amount swaps in the earnings view.
				earnEverySurvey.IsVisible = model.SurveyAmount == 0;
				earnings.IsVisible = !earnEverySurvey.IsVisible;

				if (PollfishHelper.Instance().IsSurveyAvailable())
				{
					EnableTakeSurveyButton(true);
					valueBlurbLabel.TextColor = AppConstants.LightGrayColor;
					// The blurb shows the amount offered by the currently available survey,
					// formatted by Utils.GetStringFromAmount.
					valueBlurbLabel.Text = string.Format(AppConstants.StrSurveyAndSaveBlurbWithValue, Utils.GetStringFromAmount(PollfishHelper.Instance().GetSurveyAvailableAmount()));
					takeSurveyButton.Text = AppConstants.StrTakeSurvey;
				}
				else
				{
					EnableTakeSurveyButton(false);
					valueBlurbLabel.TextColor = Color.White;
				}
			});
		}

		private void SetupToolbar()
		{
			ToolbarItems.Clear();
			ToolbarItems.Add(new ToolbarItem
			{
				Icon = "action_bar_button_settings.png",
				Order = ToolbarItemOrder.Primary,
				Command = new Command(async () =>
				{
					try
					{
						// A failed push to the about page is swallowed, so the toolbar tap does
						// nothing visible.
						await Navigation.PushAsync(new AboutPage());
					}
					catch (Exception)
					{
					}
				})
			});
		}

		/// <summary>
		/// Text rule: enabled gives "take survey"; disabled with the spinner visible gives
		/// "checking"; disabled without it gives "no survey available".
		/// </summary>
		private void EnableTakeSurveyButton(bool value)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				takeSurveyButton.BackgroundColor = value ? AppConstants.BlueColor : AppConstants.LightGrayColor;
				takeSurveyButton.IsEnabled = value;
				if (value)
				{
					takeSurveyButton.Text = AppConstants.StrTakeSurvey;
				}
				else if (activityIndicator.IsVisible)
				{
					takeSurveyButton.Text = AppConstants.StrCheckingSurvey;
				}
				else
				{
					takeSurveyButton.Text = AppConstants.StrNoSurveyAvailable;
				}
			});
		}
	}
}
