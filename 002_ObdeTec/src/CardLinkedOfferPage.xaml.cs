/*
 * Shows one card-linked offer and enrolls a chosen registered card in it. The take-offer handler
 * sends a user with no cards to registration. Otherwise it lets the user pick a card, disables the
 * button and calls EnrollInOffer with the card's token and the offer's id. On success it records a
 * metric, pushes the user's offer list with a confirmation and removes itself from the stack. On
 * failure it shows a message through the ShowNotifcationPanel delegate. The screenOnShow flag
 * limits UI updates after the awaited call to times when the page is still visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using ObdeTec.ShopAndSave;

namespace ObdeTec
{
    public partial class CardLinkedOfferPage : ContentPage
    {
        bool ignoreTaps = false;
        /// <summary>
        /// This is assigned from outside the class and called with failure text without a null
        /// check, so it needs a value before an enrollment can fail while the page is shown.
        /// </summary>
        public Action<string> ShowNotifcationPanel;
        /// <summary>
        /// The flag is true between OnAppearing and OnDisappearing. It is checked after the awaited
        /// enrollment because the user may leave the page while the request runs.
        /// </summary>
        bool screenOnShow = false;

        public CardLinkedOfferPage(CardLinkedOffer viewModel, bool showAddButton)
        {
            // The payload is JSON built by concatenation, so an Id of 42 gives
            // {"campaign_id":"42"}.
            ClientLog.Instance().RecordMetric(
                AppConstants.MetricCardLinkedOfferFinePrintViewed,
                "{\"campaign_id\":\"" + viewModel.Id + "\"}",
                ObdeTec.Data.Metric.eFlags.SendBuddy);

            InitializeComponent();
            // The offer itself is the binding context, and the enrollment code casts it back to
            // read Id.
            BindingContext = viewModel;
            takeOfferButton.IsVisible = showAddButton;
            NavigationPage.SetBackButtonTitle(this, AppConstants.StrAppBarBack);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ignoreTaps = false;
            screenOnShow = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            screenOnShow = false;
        }

        async public void OnTakeOfferClicked(object sender, EventArgs args)
        {
            List<Card> cards = ShopAndSaveDatabase.Instance().GetCards();

            if (cards.Count == 0)
            {
                // No cards, navigate to card registration screen
                bool add = await DisplayAlert(AppConstants.StrRegisterCardFirstHeader, AppConstants.StrRegisterCardFirstBody, AppConstants.StrAddCard, AppConstants.StrCancel);
                // The method returns whether or not the user registers, so taking the offer needs
                // another tap afterwards.
                if (add)
                    await this.Navigation.PushAsync(new CardRegistrationPage(this));
                return;
            }

            // Labels combine type and last four digits, so two cards of the same type can still be
            // told apart; cards that share both get one label, and the first of them is taken.
            string[] cardNames = new string[cards.Count];
            for (int i = 0; i < cards.Count; i++)
                cardNames[i] = Utils.FormatCardName(cards[i].CardType) + " " + cards[i].DecodedLast4Digits;

            Card offerCard = null;
            string action = await DisplayActionSheet(AppConstants.StrChooseCard, AppConstants.StrCancel, null, cardNames);
            // The chosen label is matched by rebuilding the same label for each card, and because
            // it came from cardNames, First always finds a card.
            if (action != null && action != AppConstants.StrCancel)
                offerCard = cards.First(c => Utils.FormatCardName(c.CardType) + " " + c.DecodedLast4Digits == action);

            if (offerCard != null)
            {
                // Greying out and disabling the button while the spinner runs stops a second
                // enrollment from starting while the request is pending.
                takeOfferButton.BackgroundColor = AppConstants.LightGrayColor;
                takeOfferButton.IsEnabled = false;
                busyStack.IsVisible = true;
                busy.IsRunning = true;

                // A server error gets the same message as a null result, while any other exception
                // gets the link-card message.
                try
                {
                    JoinCardLinkedOfferCard joinCardLinkedOfferCard = await MessageController.Instance().EnrollInOffer(offerCard.Token,
                        ((CardLinkedOffer)BindingContext).Id);
                    // A null result counts as a failure to enroll.
                    if (joinCardLinkedOfferCard != null)
                    {
                        ClientLog.Instance().RecordMetric(
                            AppConstants.MetricCardLinkedOfferEnrolledCard,
                            "{\"campaign_id\":\"" + ((CardLinkedOffer)BindingContext).Id + "\"}",
                            ObdeTec.Data.Metric.eFlags.SendBuddy);

                        // Close screen
                        await this.Navigation.PushAsync(new MyOfferListPage(AppConstants.StrOfferAddedToCard));
                        // The list is pushed before this page is removed, so going back from the
                        // list skips this detail page.
                        this.Navigation.RemovePage(this);
                        // Returning here skips the code that restores the button, because the page
                        // is gone.
                        return;
                    }
                    else
                    {
                        // Failure to link show card, if the screen is still showing
                        if(screenOnShow)
                            ShowNotifcationPanel(AppConstants.StrFailedToAddOfferToCard);
                    }
                }
                catch (pelsarel.ServerErrorException) 
                {
                    // If the screen is still showing then show the message, else do nothing
                    if(screenOnShow)
                        ShowNotifcationPanel(AppConstants.StrFailedToAddOfferToCard);
                }
                catch (Exception) 
                { 
                    // If the screen is still showing then show the message, else do nothing
                    if(screenOnShow)
                        ShowNotifcationPanel(AppConstants.StrFailedToLinkCard);
                }

                // If the screen is still showing then set the button back to enabled, else do nothing
                if (screenOnShow)
                {
                    // This runs after a null result or any caught exception and puts the button
                    // back to its enabled blue state with the spinner hidden.
                    takeOfferButton.BackgroundColor = AppConstants.BlueColor;
                    takeOfferButton.IsEnabled = true;
                    busyStack.IsVisible = false;
                    busy.IsRunning = false;
                }
            }
        }

        void SetupToolbar()
        {
            ToolbarItems.Clear();

            ToolbarItems.Add(new ToolbarItem
            {
                Text = AppConstants.StrShare,
                Order = ToolbarItemOrder.Secondary,
                Command = new Command(() =>
                {
                    ToolbarNavigate(0);
                })
            });
        }

        void ToolbarNavigate(int command)
        {
            // The same ignoreTaps flag is reset in OnAppearing, so after one toolbar action the
            // others are ignored until the page appears again.
            if (ignoreTaps)
                return;

            ignoreTaps = true;
            // Only command 0, share, does anything, but any value still sets ignoreTaps.
            switch (command)
            {
                case 0:
                    // Share
                    IShareable share = DependencyService.Get<IShareable>();
                    share.Share(AppConstants.StrShareTest);
                    break;
            }
        }
    }
}
