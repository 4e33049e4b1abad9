/*
 * Shows the user's registered cards in a list bound to a MyCardsListViewModel, with the page as
 * the view model's CurrentPage. While the page is visible it listens for card-data changes from
 * ShopAndSaveDatabase and for "OnDeleteItem" messages carrying a Card, and stops listening when it
 * disappears. Deleting asks for confirmation, calls MessageController by card token, and raises
 * IsDeleteingCard so the back button can't close the page mid-delete. Adding a card is capped at
 * five and opens CardRegistrationPage, which is handed this page.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using XLabs;
using System.Runtime.CompilerServices;
using ObdeTec.ShopAndSave;

namespace ObdeTec
{
    public partial class MyCardsPage : ContentPage
    {
        public MyCardsPage()
        {
            InitializeComponent();
            
            // The view model must exist before BindingContext is set, because the list bindings
            // resolve "List" and "ItemSelectedCommand" against it.
            viewModel = new MyCardsListViewModel();
            viewModel.CurrentPage = this;
            this.BindingContext = viewModel;
            list.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "List");
            list.SetBinding(BindableListView.ItemClickedCommandProperty, new Binding("ItemSelectedCommand"));
			list.SeparatorColor = Color.Silver;
		}
   
    
    	/// <summary>
    	/// Blocks a second navigation from repeated taps; OnAppearing clears it, so coming back to
    	/// the page accepts taps again.
    	/// </summary>
    	bool ignoreTaps;
		MyCardsListViewModel viewModel;
        /// <summary>
        /// True only between OnAppearing and OnDisappearing; it lets OnDeleteItem skip its error
        /// alert once the user has left the page.
        /// </summary>
        bool screenOnShow = false;
		protected override void OnAppearing ()
        {
            base.OnAppearing();
            ignoreTaps = false;
            // Paired with the removal in OnDisappearing, so the database calls LoadData only while
            // the page is visible.
            ShopAndSaveDatabase.Instance().CardDataChangedObservers += viewModel.LoadData;
            MessagingCenter.Subscribe<Card>(this, "OnDeleteItem", OnDeleteItem);
            // Loads right away as well, because the observer only fires on later changes.
            viewModel.LoadData();
            screenOnShow = true;
        }
		
		protected override void OnDisappearing()
		{
            base.OnDisappearing();
            ShopAndSaveDatabase.Instance().CardDataChangedObservers -= viewModel.LoadData;
			MessagingCenter.Unsubscribe<Card>(this, "OnDeleteItem");
            screenOnShow = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true keeps the page open while a delete is in progress.
            if (viewModel.IsDeleteingCard)
            {
                //We are running through the delete sequence.  Do not allow the user to dismiss the panel.
                return true;
            }
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// Async void handler for the "OnDeleteItem" message, so any exception is caught here
        /// rather than surfacing to the sender.
        /// </summary>
        public async void OnDeleteItem(Card card)
        {
            try
            {
                if(card!=null)
                { 
                    //OK, ask if they want to remove the card or not
                    var result = await DisplayAlert(AppConstants.StrRemoveCardTitle, AppConstants.StrRemoveCardMessage, AppConstants.StrRemove, AppConstants.StrCancel);
                    if(result)
                    {
                        //Remove the card
                        viewModel.IsDeleteingCard = true;

                        // Stays false if DeleteCard throws, so a thrown exception and a refused
                        // delete both lead to the error alert below.
                        bool deleted = false;
                        try
                        {
                            deleted = await MessageController.Instance().DeleteCard(card.Token);     //Issue the actual command
                            if(deleted)
                            {
                                // Lowers the stored card count only after the server confirms the
                                // delete.
                                ShopAndSaveDatabase.Instance().DecrementCardTracker();
                            }
                        }
                        catch (Exception) { }


                        // Cleared before the error alert is shown, so the back button works again
                        // while the alert is up.
                        viewModel.IsDeleteingCard = false;

                        if (!deleted && screenOnShow)
                        {
                            //Error
                            await DisplayAlert(string.Empty, AppConstants.StrErrorDeletingCard, AppConstants.StrOK);
                        }
                            

                    }
                }

            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// HideFooter and ShowFooter replace the list's footer as a whole; ShowFooter builds new
        /// labels on each call.
        /// </summary>
        public void HideFooter()
        {
            list.Footer = null;
        }
        public void ShowFooter()
        {
            Label footerTitle = new Label
            {
                Text = AppConstants.StrFooterTitle,
                FontSize = AppConstants.TextMedium,
                TextColor = AppConstants.DarkGrayColor,
            };

            Label footerTip = new Label
            {
                Text = AppConstants.StrFooterTip,
                FontSize = AppConstants.TextSmall,
                TextColor = AppConstants.LightGrayColor,
            };


            list.Footer = new StackLayout
            {
                Children =
                {
                    footerTitle,
                    footerTip
                }
            };
        }
   
    
   
    		
    	/// <summary>
    	/// Returns to the previous page once; later taps are ignored until the page appears again.
    	/// </summary>
    	private async void OnAllCardsTapped(object sender , EventArgs args)
    	{
    		//Only one click
    		if(ignoreTaps)
    		{
    			return;
    		}
    		
    		ignoreTaps=true;
    		await this.Navigation.PopAsync();
    	}
    	
        public async void OnAddCardButtonClicked(object sender, EventArgs e)
        {
            //Check max number of cards
            if (viewModel.List.Count >= 5)
            {
                await DisplayAlert(AppConstants.StrMaxCardReachedTitle, AppConstants.StrMaxCardReachedMessage, AppConstants.StrOK);
                return;
            }


            //Navigate to the Registration page

            //Only one click
            if (ignoreTaps)
            {
                return;
            }

            ignoreTaps = true;
            // The page passes itself to the registration page.
            await this.Navigation.PushAsync(new CardRegistrationPage(this));
        }
    }
    
}
