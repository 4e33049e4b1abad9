/*
 * Lists card-linked offers from a view model and lets the user filter them by card type, open
 * their own offers, manage cards, or open one offer's details. While the page is visible it
 * subscribes the view model's LoadData to the database's offer-change observers, and it removes
 * that subscription when the page disappears. The ignoreTaps flag is set when a tap starts a
 * navigation and is cleared in OnAppearing, so repeated taps push only one page.
 */
using ObdeTec.ShopAndSave;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using XLabs.Forms.Controls;

namespace ObdeTec
{
    public partial class CardLinkedOfferListPage : ContentPage
    {
        bool ignoreTaps = false;
        CardLinkedListViewModel viewModel = null;

        public CardLinkedOfferListPage()
        {
            ClientLog.Instance().RecordMetric(AppConstants.MetricCardLinkedOfferMallViewed, string.Empty, ObdeTec.Data.Metric.eFlags.SendBuddy);
            InitializeComponent();

            Icon = "home_icon_shop.png";
            Title = AppConstants.StrCardLinked;

            // The view model gets a reference to this page through CurrentPage.
            viewModel = new CardLinkedListViewModel();
            viewModel.CurrentPage = this;
            BindingContext = viewModel;
            // Item clicks go to the view model's ItemSelectedCommand instead of the ListView's
            // selection events.
            list.SetBinding(ListView.ItemsSourceProperty, "List");
            list.SetBinding(BindableListView.ItemClickedCommandProperty, new Binding("ItemSelectedCommand"));
            list.SeparatorColor = Color.Silver;

            TapGestureRecognizer cardFilterGesture = new TapGestureRecognizer();
            cardFilterGesture.Tapped += OnCardFilterTapped;
            cardFilterTap.GestureRecognizers.Add(cardFilterGesture);
            TapGestureRecognizer myOffersGesture = new TapGestureRecognizer();
            myOffersGesture.Tapped += OnMyOffersTapped;
            myOffersTap.GestureRecognizers.Add(myOffersGesture);

            NavigationPage.SetBackButtonTitle(this, AppConstants.StrAppBarBack);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The list reloads on every appearance, not only at construction, and taps are
            // re-enabled because showing this page again ends any navigation it started.
            viewModel.LoadData();
            ignoreTaps = false;
            // Subscribing here and unsubscribing in OnDisappearing keeps a hidden page from
            // reloading, and it stops repeated appearances from adding duplicate handlers.
            ShopAndSaveDatabase.Instance().CardLinkedOffersChangedObservers += viewModel.LoadData;
            SetupToolbar();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ShopAndSaveDatabase.Instance().CardLinkedOffersChangedObservers -= viewModel.LoadData;
        }

        class CardPicker
        {
            public CardPicker() { }

            public string Token { get; set; }
            public string Value { get; set; }
        }

        async void OnCardFilterTapped(object sender, EventArgs args)
        {
            List<Card> cards = ShopAndSaveDatabase.Instance().GetCards();
            // With no cards there is nothing to filter by, so the registration page opens and
            // receives this page.
            if (cards.Count == 0)
            {
                // No cards, navigate to card registration screen
                await this.Navigation.PushAsync(new CardRegistrationPage(this));
            }
            else
            {
                // Create list of card types
                List<string> cardNames = new List<string>();
                cardNames.Add(AppConstants.StrAllCards);  // This will always be first
                for (int i = 0; i < cards.Count; i++)
                {
                    string name = cards[i].CardTypeUpper;
                    // Cards of the same type give one entry, so two VISA cards list VISA once.
                    if (!cardNames.Contains(name))
                        cardNames.Add(name);
                }

                // Display card selection menu
                string action = await this.DisplayActionSheet(AppConstants.StrChooseCard, AppConstants.StrCancel, null, cardNames.ToArray());
                // Dismissing the sheet or choosing Cancel leaves the current filter unchanged.
                if (action != null && action != AppConstants.StrCancel)
                {
                    // The first entry means all cards and is stored as a null filter. Any other
                    // choice is lowercased, so VISA becomes visa.
                    if (action == cardNames[0])
                        viewModel.CardFilter = null;
                    else
                        viewModel.CardFilter = action.ToLower();

                    // The new filter goes to the database first, then the list reloads with it.
                    ShopAndSaveDatabase.Instance().UpdateCardType(viewModel.CardFilter);
                    viewModel.LoadData();
                }
            }
        }

        async void OnMyOffersTapped(object sender, EventArgs args)
        {
            if (ignoreTaps)
                return;

            ignoreTaps = true;
            // The null argument is where CardLinkedOfferPage passes a message string after an
            // enrollment.
            await this.Navigation.PushAsync(new MyOfferListPage(null));
        }

        void SetupToolbar()
        {
            // Clearing the toolbar first matters because this runs on every OnAppearing, and
            // without it the card item would be added again each time.
            ToolbarItems.Clear();

            ToolbarItems.Add(new ToolbarItem {
                Icon = "action_bar_card",
                Order = ToolbarItemOrder.Secondary,
                Command = new Command(async () =>
                {
                    await this.Navigation.PushAsync(new MyCardsPage());
                })
            });
        }

        public async void OnItemSelected(CardLinkedOffer item)
        {
            if (ignoreTaps)
                return;

            ignoreTaps = true;
            // The true argument shows the take-offer button on the detail page.
            if (item != null)
                await this.Navigation.PushAsync(new CardLinkedOfferPage(item, true));
        }
    }
}
