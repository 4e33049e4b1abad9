/*
 * Shows an affiliate offer's purchase URL in an embedded web view and records metrics as the user
 * moves through it. The constructor checks connectivity first: offline, it shows an error label;
 * online, it loads the URL, hooks the two navigation events and reads the receipt URL mask and
 * popup timeout from stored settings. BrowserNavigating sends tel links to the device and slides
 * in the return-to-offers row when a URL contains the mask. Once openInNewWindow is set, it also
 * sends links off a fixed host fragment to the device. BrowserNavigated shows the tap-to-buy panel
 * after the first successful load and, on Android, sets openInNewWindow after the timeout.
 */
using ObdeTec.ShopAndSave;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObdeTec
{
	public partial class AffiliateOfferPage : ContentPage
	{
		/// <summary>
		/// Must be assigned before the first page load finishes, because BrowserNavigated invokes
		/// it directly.
		/// </summary>
		public Action<string> ShowNotifcationPanel;
		public string receiptMatch;
		/// <summary>
		/// Volatile because a Task.Delay continuation writes it off the UI thread while
		/// BrowserNavigating reads it.
		/// </summary>
		private volatile bool openInNewWindow;
		private AffiliateOffer viewModel;
		private Animation animation;
		private bool _isLoading;
		/// <summary>
		/// Seconds; the settings value replaces this default only when online, and it is multiplied
		/// by 1000 for Task.Delay, so 4 waits 4000 ms.
		/// </summary>
		private int affiliateOffersPopupTimeout = 4; 

		public AffiliateOfferPage(AffiliateOffer viewModel)
		{
			ClientLog.Instance().RecordMetric(AppConstants.MetricAffliliateOfferFinePrintViewed, "{\"permalink\":\"" + viewModel.Id + "\"}", Data.Metric.eFlags.SendBuddy);
			InitializeComponent();
			Title = AppConstants.StrOffer;

			this.viewModel = viewModel;
			BindingContext = this;

			if (!DependencyService.Get<INetworkUtils>().IsConnectionAvailable())
			{
				IsLoading = false;
				browser.IsVisible = false;
				errorLabel.IsVisible = true;
			}
			else
			{
				browser.Source = viewModel.PurchaseUrl;
				browser.Navigating += BrowserNavigating;
				browser.Navigated += BrowserNavigated;
				IsLoading = true;

				Settings settings = ShopAndSaveDatabase.Instance().GetSettings();
				receiptMatch = settings.AffiliateOffersUrlMask;
				affiliateOffersPopupTimeout = settings.AffiliateOffersPopupTimeout;
			} 
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			ClientLog.Instance().RecordMetric(AppConstants.MetricAffliliateOfferReturnToNativApp, "{\"permalink\":\"" + viewModel.Id + "\"}", Data.Metric.eFlags.SendBuddy);
		}

		private void BrowserNavigating(object sender, WebNavigatingEventArgs e)
		{
			if (e.Url.StartsWith("tel:"))
			{
				try
				{
					Device.OpenUri(new Uri(e.Url.Replace("/", string.Empty)));
				}
				catch (Exception)
				{
				}
				e.Cancel = true;
			}
			else if (e.Url.Contains(receiptMatch))
			{
				ClientLog.Instance().RecordMetric(AppConstants.MetricAffliliateOfferClickBuyNow, "{\"permalink\":\"" + viewModel.Id + "\"}", Data.Metric.eFlags.SendBuddy);
				ShowReturnToOffers();
			}
			else if (openInNewWindow)
			{
				Uri uri = new Uri(e.Url);
				if (!uri.Authority.Contains(".groupon."))
				{
					try
					{
						Device.OpenUri(uri);
					}
					catch (Exception)
					{
					}
					e.Cancel = true;
				}
			}
		}

		private void BrowserNavigated(object sender, WebNavigatedEventArgs e)
		{
			// IsLoading is true only until the first Navigated event, so the buy panel and the
			// delayed flag run once per page.
			if (IsLoading && e.Result == WebNavigationResult.Success)
			{
				if (viewModel.HasMultiplePrices)
				{
					ShowNotifcationPanel(string.Format(AppConstants.StrTapBuyMultiple, Utils.GetStringFromAmount(viewModel.RewardCents)));
				}
				else
				{
					ShowNotifcationPanel(string.Format(AppConstants.StrTapBuySingle, Utils.GetStringFromAmount(viewModel.RewardCents)));
				}

				if (Device.OS == TargetPlatform.Android) {
					Task.Delay(affiliateOffersPopupTimeout * 1000).ContinueWith(t =>
					{
						openInNewWindow = true;
					});
				}
			}
			else if(!DependencyService.Get<INetworkUtils>().IsConnectionAvailable())
			{
				browser.IsVisible = false;
				errorLabel.IsVisible = true;
			}

			IsLoading = false;

			if (App.UpdateDataUsage != null)
			{
				App.UpdateDataUsage();
			}

		}

		public async void OnReturnToOffersClicked(object sender, EventArgs args)
		{
			await Navigation.PopAsync();
		}

		private void ShowReturnToOffers()
		{
			int finishHeight = 180;
			if (Device.OS == TargetPlatform.iOS)
			{
				finishHeight += 16;
			}

			// Animates the row from its current height to 180 (196 on iOS) in 16 ms steps over 250
			// ms, clamping each value at zero or above.
			this.animation = new Animation(
				(double d) => { rowHeight.Height = new GridLength(Utils.Clamp(d, 0.0, double.MaxValue)); }, rowHeight.Height.Value, finishHeight, Easing.Linear,
				() => { this.animation = null; }
			);
			this.animation.Commit(this, "ShowReturnToOffers", 16, 250);
		}

		public bool IsLoading
		{
			set
			{
				_isLoading = value;
				OnPropertyChanged("IsLoading");
			}
			get
			{
				return _isLoading;
			}
		}
	}
}
