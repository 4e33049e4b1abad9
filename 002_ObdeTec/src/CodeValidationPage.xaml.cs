/*
 * Confirms a phone number by comparing a typed PIN with one supplied by the caller or fetched
 * again on request. The constructor shows the number formatted, keeps it as a long for saving, and
 * wires up the Resend tap and a Done toolbar item. Done saves the number and resets the startup
 * page only on a match. Resend requires a connection, is ignored while a fetch is already running,
 * and replaces the expected PIN.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using BririNix;
using Newtonsoft.Json.Bson;

namespace ObdeTec
{
    public partial class CodeValidationPage : ContentPage
    {
        private long numberAsLong;

        string pin;

        bool _isGettingPin = false;

        public CodeValidationPage(string number, string pin)
        {

            InitializeComponent();
            this.BindingContext = this;

            phoneNumber.Text = PhoneNumber(number);

            // The raw argument is converted rather than the stripped digits, so it must contain
            // only digits, or the constructor throws.
            numberAsLong = Convert.ToInt64(number);

            this.pin = pin;


            var resendTapGestureRecognizer = new TapGestureRecognizer();
            resendTapGestureRecognizer.Tapped += OnResend;
            Resend.GestureRecognizers.Add(resendTapGestureRecognizer);

            pinNumber.Text = String.Empty;

            SetupToolbar();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            pinNumber.Focus();
        }
        /// <summary>
        /// Strips non-digits, then removes every leading '1'. For example, "1 (555) 123-4567"
        /// becomes "5551234567", which has 10 digits and yields "555-123-4567". Lengths other than
        /// 7 or at least 10 are returned unformatted.
        /// </summary>
        public static string PhoneNumber(string value)
        {
            value = new System.Text.RegularExpressions.Regex(@"\D")
                .Replace(value, string.Empty);
            value = value.TrimStart('1');
            if (value.Length == 7)
                return Convert.ToInt64(value).ToString("###-####");
            if (value.Length == 10)
                return Convert.ToInt64(value).ToString("###-###-####");
            if (value.Length > 10)
                return Convert.ToInt64(value)
                   .ToString("###-###-#### " + new string('#', value.Length - 10));

            return value;
        }

        public async void OnDone()
        {
            // Surrounding spaces in the entry are ignored; the text starts empty from the
            // constructor.
            if (pinNumber.Text.Trim() == pin)
            {
                App.SetPhoneNumber(numberAsLong);
                App.Application.SetStartupPage();
            }
            else
            {
                await DisplayAlert(String.Empty, AppConstants.StrIncorrectPin, AppConstants.StrOK);
            }
        }

        private async void OnResend(object sender, EventArgs args)
        {
            if (!DependencyService.Get<INetworkUtils>().IsConnectionAvailable())
            {
                await DisplayAlert(AppConstants.StrNoConnectionTitle, AppConstants.StrNoConnectionBody, AppConstants.StrOK);
                return;
            }

            // Guards against overlapping fetches from repeated taps, since the handler awaits.
            if (IsGettingPin)
            {
                return;
            }
            IsGettingPin = true;
           
            // The earlier PIN stops being accepted once this value arrives.
            pin = await BririNix.RandomPin.GetPin();
          
            pinNumber.Focus();
            IsGettingPin = false;
        }

         public bool IsGettingPin
        {
            get { return _isGettingPin; }
            set
            {
                _isGettingPin = value;
                OnPropertyChanged("IsGettingPin");
            }
        }

        void SetupToolbar()
		{
            this.ToolbarItems.Clear();
            this.ToolbarItems.Add(new ToolbarItem
            {
                Text = "Done",
                Order = ToolbarItemOrder.Secondary,
                Command = new Command(() => OnDone())
            });
		}

    }
}
