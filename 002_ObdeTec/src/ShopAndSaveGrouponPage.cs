/*
 * Shows a shop-and-save page laid out in XAML, filling the affiliate tip and help text with the
 * percentage from the shop-and-save settings. A tap on the named element shows that help, a button
 * pushes the affiliate offer list, guarded by ignoreTaps, and a toolbar item opens the about page.
 */
using System;
using Xamarin.Forms;
using ObdeTec.ShopAndSave;

namespace ObdeTec
{
    public partial class ShopAndSaveGrouponPage : ContentPage
    {
        bool ignoreTaps = false;

        public ShopAndSaveGrouponPage()
        {
            InitializeComponent();

            Title = AppConstants.StrShopAndSave;

            // ugh the designer eats formatting when there's substitutions
            Settings settings = ShopAndSaveDatabase.Instance().GetSettings();
            // The percentage is fetched at construction, so the tip reflects settings as they were
            // when the page was created.
            affliateTip.Text = String.Format(AppConstants.StrAffliateTip, settings.AffiliateOffersPercentage);

            var grouponTap = new TapGestureRecognizer();
            grouponTap.Tapped += OnGrouponHelp;
            Groupon.GestureRecognizers.Add(grouponTap);
            
            // set the back button title
            NavigationPage.SetBackButtonTitle(this, AppConstants.StrAppBarBack);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ignoreTaps = false;
            // Clearing first keeps the toolbar from gaining a duplicate item each time the page
            // reappears.
            SetupToolbar();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ignoreTaps = false;

        }

        public async void OnGrouponButtonClicked(object sender, EventArgs args)
        {
            if (ignoreTaps)
            {
                return;
            }
            // Set before the push so repeated clicks during navigation are dropped; cleared again
            // in OnAppearing and OnDisappearing.
            ignoreTaps = true;
            await Navigation.PushAsync(new AffiliateOfferListPage(null, null));
        }

        private void SetupToolbar()
        {
            ToolbarItems.Clear();

            ToolbarItems.Add(new ToolbarItem()
            {
                Icon = "action_bar_button_settings.png",
                Order = ToolbarItemOrder.Secondary,
                Command = new Command(async () =>
                {
                    await this.Navigation.PushAsync(new AboutPage());
                })
            });
        }

        public async void OnGrouponHelp(object sender, EventArgs args)
        {
            // Settings are reread on each tap, unlike the tip text set once in the constructor.
            Settings settings = ShopAndSaveDatabase.Instance().GetSettings();
            await DisplayAlert(string.Empty, string.Format(AppConstants.StrAffiliateOffersHelp, settings.AffiliateOffersPercentage), AppConstants.StrOK);
        }

    }
}
