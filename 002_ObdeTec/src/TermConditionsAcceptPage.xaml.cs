/*
 * Gates the app behind a terms-and-conditions page: the accept button stays gray and disabled
 * until the check box is ticked, directly or by tapping its surrounding grid. Accepting first
 * checks for airplane mode and a connection, then calls the server with all inputs locked. Based
 * on the response it either shows an error contact page or opens the main page. Link handlers open
 * privacy or terms pages in a web view, and three public Action fields let other code plug in
 * extra steps, each run only when set.
 */
using System;
using Xamarin.Forms;
using XLabs.Forms.Controls;
using XLabs.Platform.Device;
using ObdeTec.Data;

namespace ObdeTec
{
	public partial class TermConditionsAcceptPage : ContentPage
	{
		public TermConditionsAcceptPage()
		{
			InitializeComponent ();

			ClientLog.Instance().RecordMetric(AppConstants.MetricPageViewed, "{\"name\":\"TermsAndConditions\"}", Metric.eFlags.SendBuddy);

			// Makes bindings in the markup resolve against this page's own properties, such as
			// IsConnecting.
			BindingContext = this;

			ToolbarItems.Clear(); // Removes hamburger menu for this page only!

			// These handlers take an int; OnPrivacyPolicy uses it to pick an anchor, while the
			// other two ignore it.
			privayPolicy.Clicked += OnPrivacyPolicy;
			locationInformation.Clicked += OnLocationInformation;
			termsConditions.Clicked += OnTermsAndConditions;

			checkTerms.CheckedChanged += OnCheckChanged; 

			// The button starts disabled and is enabled only by OnCheckChanged once the box is
			// checked.
			acceptButton.BackgroundColor = AppConstants.LightGrayColor;
			acceptButton.IsEnabled = false;
			TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer ();
			tapGestureRecognizer.Tapped += OnCheckTermsGridTapped;
			checkTermsGrid.GestureRecognizers.Add (tapGestureRecognizer);
		}

		/// <summary>
		/// Toggling Checked here raises CheckedChanged, so OnCheckChanged updates the button. Taps
		/// are ignored while OnAccept has the grid disabled.
		/// </summary>
		void OnCheckTermsGridTapped(object sender, EventArgs args)
		{
			if (checkTermsGrid.IsEnabled)
			{
				checkTerms.Checked = !checkTerms.Checked;
			}
		}

		override protected void OnAppearing()
		{
			base.OnAppearing ();
			// Set on appearing and cleared on disappearing, so it is true only while this page is
			// visible.
			App.FinishOnBack = true;
			if (setHomeEnabledFalse != null)
			{
				setHomeEnabledFalse ();
			}
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing ();
			App.FinishOnBack = false;
		}

		public void OnCheckChanged(object sender, bool e)
		{
			if (checkTerms.Checked)
			{
				acceptButton.BackgroundColor = AppConstants.BlueColor;
				acceptButton.IsEnabled = true;
			}
			else
			{
				acceptButton.BackgroundColor = AppConstants.LightGrayColor;
				acceptButton.IsEnabled = false;
			}
		}

		public async void OnAccept(object sender, EventArgs args)
		{
			// Drops a second tap that arrives while the server call is still awaited.
			if (IsConnecting)
			{
				return;
			}
			if (checkTerms.Checked)
			{
				if ( DependencyService.Get<INetworkUtils> ().IsAirplaneModeOn() )
				{
					var openSettings = await DisplayAlert (AppConstants.StrAirplanModeTitle, AppConstants.StrAirplanModeBody, AppConstants.StrSettings, AppConstants.StrCancel);
					if (openSettings && showAirPlaneModeSettings != null)
					{
						showAirPlaneModeSettings ();
					}
				} 
				else if (!DependencyService.Get<INetworkUtils> ().IsConnectionAvailable() )
				{
					await DisplayAlert (AppConstants.StrNoConnectionTitle, AppConstants.StrNoConnectionBody, AppConstants.StrOK);
				}			
				else
			    {
					// Inputs are locked before the await and unlocked right after it, whatever the
					// response, so a failed call leaves the page usable for a retry.
					checkTerms.IsEnabled = false;
					checkTermsGrid.IsEnabled = false;
					acceptButton.BackgroundColor = AppConstants.LightGrayColor;
					acceptButton.IsEnabled = false;
					IsConnecting = true;
					IsEnabled = false;
					var response = await ClientLog.Instance().AcceptTermsConditionAsync();
					IsEnabled = true;
					IsConnecting = false;
					acceptButton.BackgroundColor = AppConstants.BlueColor;
					acceptButton.IsEnabled = true;
					checkTerms.IsEnabled = true;
					checkTermsGrid.IsEnabled = true;
					// A null response is treated as server unavailable; the user stays on this
					// page.
					if( response == null )
					{
						await DisplayAlert( AppConstants.StrServerUnAvailable, AppConstants.StrServerUnAvailableBody, AppConstants.StrOK );
						return;
					}
					var appData = ObdeTecDatabase.Instance().GetAppData();
					// The subscriber status is checked only while the flag is set. Status 2 leads
					// to error page 2. Status 3 leads to error page 1 and also clears the flag, so
					// later acceptances skip this check. Any other status falls through to the
					// main page.
					if ((appData.ApplicationFlags & AppData.AppFlags.ShowSubscriptionState) == AppData.AppFlags.ShowSubscriptionState)
					{
						if (response.SubscriberStatus == 2)
						{
							App.Application.SetErrorContactPage (2);
							return;
						}
						else if (response.SubscriberStatus == 3)
						{
							App.Application.SetErrorContactPage (1);
							appData.ApplicationFlags = appData.ApplicationFlags & ~AppData.AppFlags.ShowSubscriptionState;
							ObdeTecDatabase.Instance().SaveAppData (appData);
							return;
						}
					}
					if( clearNotifcations != null)
					{
						clearNotifcations ();
					}
					App.Application.SetMainPage ();
				}
			}
		}

		/// <summary>
		/// A value of 0 opens the statement top, 1 the "#interest" anchor and 2 the "#optout"
		/// anchor; any other value does nothing.
		/// </summary>
		public async void OnPrivacyPolicy(int data)
		{
			if (data == 0)
			{
				await Navigation.PushAsync (new WebViewPage (AppConstants.PrivacyStatementLink, AppConstants.StrPrivacyPolicy));
			}
			else if (data == 1)
			{
				await Navigation.PushAsync (new WebViewPage (AppConstants.PrivacyStatementLink + "#interest", AppConstants.StrPrivacyPolicy));
			}
			else if (data == 2)
			{
				await Navigation.PushAsync (new WebViewPage (AppConstants.PrivacyStatementLink + "#optout", AppConstants.StrPrivacyPolicy));
			}
		}

		public async void OnLocationInformation(int data)
		{
			await Navigation.PushAsync (new WebViewPage (AppConstants.PrivacyStatementLink + "#collection", AppConstants.StrPrivacyPolicy));
		}

		public async void OnTermsAndConditions(int data)
		{
			await Navigation.PushAsync (new WebViewPage (AppConstants.TermsConditionsLink, AppConstants.StrTermsAndConditions));
		}

		public bool IsConnecting
		{
			get { return _isConnecting;	}
			// Raises PropertyChanged so bound views update when a server call starts or ends.
			set
			{
				_isConnecting = value;
				OnPropertyChanged("IsConnecting");
			}
		}

		/// <summary>
		/// Set by other code; a null action means that step is skipped.
		/// </summary>
		public Action showAirPlaneModeSettings;
		public Action setHomeEnabledFalse;
		public Action clearNotifcations;

		bool _isConnecting;
	}
}
