using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using ObdeTec.Data;

namespace ObdeTec
{
	/// <summary>
	/// Watch &amp; Save: the video savings of this cycle and the button that asks the platform to
	/// show a commercial. The platform sets the delegates.
	/// </summary>
	public class WatchAndSavePage : ContentPage
	{
		public Action showAdvertCallback;
		public Action showAirPlaneModeSettings;
		public Action resetFont;
		public Func<string, string, string, string, Task<bool>> dataUsagePrompt;

		LabelFont savingLabel;
		ButtonFont watchButton;

		public WatchAndSavePage()
		{
			ClientLog.Instance().RecordMetric(AppConstants.MetricPageViewed, "{\"name\":\"WatchAndSave\"}", Metric.eFlags.SendBuddy);

			Title = AppConstants.StrWatchAndSave;

			savingLabel = new LabelFont
			{
				TextColor = AppConstants.BlueColor,
				FontSize = AppConstants.TextMoneyMedium,
				HorizontalTextAlignment = TextAlignment.Center
			};

			watchButton = new ButtonFont
			{
				Text = AppConstants.StrWatchCommerical,
				TextColor = Color.White
			};
			watchButton.Clicked += OnWatchButtonClicked;

			Content = new StackLayout
			{
				Padding = new Thickness(20),
				Children =
				{
					new Label { Text = string.Format(AppConstants.StrWatchAndSaveBlurb, Utils.GetStringFromAmount(ObdeTecDatabase.Instance().GetRules().VideoCredit)), TextColor = AppConstants.DarkGrayColor },
					new Label { Text = AppConstants.StrYouSaved, TextColor = AppConstants.DarkGrayColor, HorizontalTextAlignment = TextAlignment.Center },
					savingLabel,
					new Label { Text = AppConstants.StrThisCycleWatch, TextColor = AppConstants.DarkGrayColor, HorizontalTextAlignment = TextAlignment.Center },
					watchButton
				}
			};

			NavigationPage.SetBackButtonTitle(this, AppConstants.StrAppBarBack);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			ObdeTecDatabase.Instance().DataChangedObservers += DisplayData;
			DisplayData();
		}

		protected override void OnDisappearing()
		{
			ObdeTecDatabase.Instance().DataChangedObservers -= DisplayData;
			base.OnDisappearing();
		}

		/// <summary>
		/// Off Wi-Fi the commercial plays over mobile data only when the user allowed it before or
		/// accepts the data usage prompt.
		/// </summary>
		public async void OnWatchButtonClicked(object sender, EventArgs args)
		{
			var network = DependencyService.Get<INetworkUtils>();
			if (network.IsAirplaneModeOn())
			{
				if (await DisplayAlert(AppConstants.StrAirplanModeTitle, AppConstants.StrAirplanModeBody, AppConstants.StrSettings, AppConstants.StrCancel) && showAirPlaneModeSettings != null)
					showAirPlaneModeSettings();
			}
			else if (!network.IsConnectionAvailable())
			{
				await DisplayAlert(AppConstants.StrNoConnectionTitle, AppConstants.StrNoConnectionBody, AppConstants.StrOK);
			}
			else if (network.IsConnectedToWifi() || ObdeTecDatabase.Instance().GetAppData().AllowGPRSDataUsage
				|| await dataUsagePrompt(AppConstants.StrNoWifiTitle, AppConstants.StrNoWifiBody, AppConstants.StrWatch, AppConstants.StrNoWatch))
			{
				showAdvertCallback();
			}
		}

		/// <summary>
		/// Safe to call from any thread; the reads and view updates run on the main thread.
		/// </summary>
		public void DisplayData()
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				savingLabel.Text = Utils.GetStringFromAmount(ObdeTecDatabase.Instance().GetAmount().VideoAmount);

				bool canWatch = ClientLog.Instance().CanWatchVideo();
				watchButton.IsEnabled = canWatch;
				watchButton.BackgroundColor = canWatch ? AppConstants.BlueColor : AppConstants.LightGrayColor;
				watchButton.Text = canWatch ? AppConstants.StrWatchCommerical : AppConstants.StrNoVideoAvailable;
			});
		}
	}
}
