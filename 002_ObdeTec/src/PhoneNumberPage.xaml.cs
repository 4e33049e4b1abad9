/*
 * Collects a phone number, checks connectivity, fetches a PIN and then opens code validation. The
 * toolbar's Done item drives OnDone, and IsGettingPin reports the fetch to bindings on this page.
 */
using System;

using Xamarin.Forms;
using XLabs.Forms.Controls;
using XLabs.Platform.Device;

namespace ObdeTec
{
	public partial class PhoneNumberPage
	{
		private bool _isGettingPin = false;

		public PhoneNumberPage()
		{
			InitializeComponent();
			SetupToolbar();

			phoneNumber.Text = String.Empty;
			// Binding to the page itself lets markup observe IsGettingPin as it changes.
			this.BindingContext = this;

			NavigationPage.SetBackButtonTitle (this, AppConstants.StrAppBarBack);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// get focus so the keyboard will show up on iOS 
			phoneNumber.Focus();
		}

		public async void OnDone()
		{
			try
			{
				var networkUtils = DependencyService.Get<INetworkUtils>();
				if (!networkUtils.IsConnectionAvailable())
				{
					await DisplayAlert(AppConstants.StrNoConnectionTitle, AppConstants.StrNoConnectionBody, AppConstants.StrOK);
					return;
				}

				// Only the length is checked here. Text with inner spaces or dashes passes this
				// check, then Convert.ToInt64 throws, and the catch shows the same invalid-number
				// alert.
				String number = phoneNumber.Text.Trim();
				if (number.Length >= 10)
				{
					IsGettingPin = true;

					App.PhoneNumber = Convert.ToInt64(number);
					AzureHelper.Setup("iOS", true);

					string pin = await BririNix.RandomPin.GetPin();
					IsGettingPin = false;

					// A null PIN leaves the user on this page with no message, and IsGettingPin is
					// already false by this point.
					if (pin != null)
					{
						await Navigation.PushAsync(new CodeValidationPage(number, pin));
					}
				}
				else
				{
					await DisplayAlert(String.Empty, AppConstants.StrEnterValidNumber, AppConstants.StrOK);
				}
			}
			catch(Exception e)
			{
				await DisplayAlert(String.Empty, AppConstants.StrEnterValidNumber, AppConstants.StrOK);
				IsGettingPin = false;
			}
		}

		private void SetupToolbar()
		{
			ToolbarItems.Clear();

			ToolbarItems.Add(
				new ToolbarItem {
				Text = "Done",
				Order = ToolbarItemOrder.Primary,
				Command = new Command(() => OnDone()),
				});
		}

		public bool IsGettingPin
		{
			set
			{
				_isGettingPin = value;
				OnPropertyChanged("IsGettingPin");
			}
			get { return _isGettingPin; }
		}
	}
}
