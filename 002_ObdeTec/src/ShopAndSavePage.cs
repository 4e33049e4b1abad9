/*
 * Shows the shop-and-save landing page. The constructor wires tap recognizers on two elements to
 * help alerts, and each appearance refills the affiliate tip from stored settings and rebuilds the
 * toolbar. Two navigation handlers push the offer list pages and share the ignoreTaps flag, which
 * blocks a second push until the page appears or disappears again.
 */
using Xamarin.Forms;

namespace ObdeTec
{
	using System;

	using Xamarin.Forms.Xaml;

	public partial class ShopAndSavePage : ContentPage
	{
        /// <summary>
        /// Set by either navigation handler before it pushes; while true, both handlers return at
        /// once, so rapid repeated taps push only one page.
        /// </summary>
        private bool ignoreTaps;

		public ShopAndSavePage ()
		{
			InitializeComponent ();

            Title = AppConstants.StrShopAndSave;

            var cardLinkedTap = new TapGestureRecognizer();
            cardLinkedTap.Tapped += OnCardLinkedOffersHelp;
            CardLinked.GestureRecognizers.Add(cardLinkedTap);

            var grouponTap = new TapGestureRecognizer();
            grouponTap.Tapped += OnGrouponHelp;
            Groupon.GestureRecognizers.Add(grouponTap);

            NavigationPage.SetBackButtonTitle(this, AppConstants.StrAppBarBack);
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Coming back from a pushed page raises OnAppearing, which clears the flag so the
            // buttons work again.
            ignoreTaps = false;

            // Settings are read on every appearance, so the tip shows the current percentage
            // rather than the one at construction.
            var settings = ShopAndSaveDatabase.Instance().GetSettings();

            affliateTip.Text = string.Format(AppConstants.StrAffliateTip, settings.AffiliateOffersPercentage);

            SetupToolbar();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            ignoreTaps = false;
        }

        public async void OnCardLinkedButtonClicked(object sender, EventArgs args)
        {
            if (ignoreTaps)
            return;

            ignoreTaps = true;

            await Navigation.PushAsync(new CardLinkedOfferListPage());
        }

        public async void OnGrouponButtonClicked(object sender, EventArgs args)
        {
            if (ignoreTaps)
                return;

            ignoreTaps = true;

            await Navigation.PushAsync(new AffiliateOfferListPage(null, null));
        }

        private void SetupToolbar()
        {
            // Clearing first stops each appearance from adding yet another settings button.
            ToolbarItems.Clear();

            ToolbarItems.Add(new ToolbarItem
            {
                Icon = "action_bar_button_settings.png",
                Order = ToolbarItemOrder.Primary,
                Command = new Command(async () => await Navigation.PushAsync(new AboutPage())),
            });
        }

        public async void OnCardLinkedOffersHelp(object sender, EventArgs args)
        {
            await DisplayAlert (
                string.Empty, 
                AppConstants.StrCardOffersHelp, 
                AppConstants.StrOK
            );
        }

        public async void OnGrouponHelp(object sender, EventArgs args)
        {
            var settings = ShopAndSaveDatabase.Instance().GetSettings();
            await DisplayAlert (
                string.Empty, 
                string.Format(AppConstants.StrAffiliateOffersHelp, settings.AffiliateOffersPercentage), 
                AppConstants.StrOK
            );
        }
	}
}
