/*
 * Lists the offers linked to the user's cards, grouped by card, through a MyOffersListViewModel
 * that reloads whenever ShopAndSaveDatabase reports changed linked offers while the page is
 * visible. Each group header is an OfferCellHeader showing the group's name and a help icon whose
 * tap runs the group's HeaderSelectedCommand. An optional message passed to the constructor is
 * shown once, through the ShowNotifcationPanel delegate, the first time the page appears.
 */
using System;
using System.Collections.Generic;
using XLabs.Forms.Controls;
using Xamarin.Forms;
using System.Runtime.CompilerServices;

namespace ObdeTec
{
    public partial class MyOfferListPage : ContentPage
    {
		MyOffersListViewModel viewModel;

		/// <summary>
		/// Must be assigned before the page appears with a pending message; OnAppearing invokes it
		/// without a null check.
		/// </summary>
		public Action <string> ShowNotifcationPanel;

		public MyOfferListPage (string notificationMessage = null)
        {
			InitializeComponent ();
            Title = AppConstants.StrMyLinkedOffers;
            viewModel = new MyOffersListViewModel();
			viewModel.CurrentPage = this;
			this.BindingContext = viewModel;
			list.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "List");
			list.SetBinding(BindableListView.ItemClickedCommandProperty, new Binding("ItemSelectedCommand"));
			list.SeparatorColor = Color.Silver;
			// Header cells get the group object as their binding context, so OfferCellHeader's
			// bindings resolve against each group.
			list.GroupHeaderTemplate = new DataTemplate (typeof (OfferCellHeader));
			list.HasUnevenRows = true;
            this.notificationMessage = notificationMessage;


        }
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			ShopAndSaveDatabase.Instance ().CardLinkedOffersChangedObservers += viewModel.LoadData;
			// Loads immediately, because the observer only fires on later changes.
			viewModel.LoadData ();
            //If we have a message to display
            if (notificationMessage != null)
            {
                ShowNotifcationPanel(notificationMessage);
                // Cleared after showing, so returning to this page doesn't show the same message
                // again.
                notificationMessage = null;
            }
		}
		
		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			ShopAndSaveDatabase.Instance().CardLinkedOffersChangedObservers -= viewModel.LoadData;
		}


        /// <summary>
        /// A header row, 30 units tall, with the group's LongName and a 32x32 help icon.
        /// </summary>
        public class OfferCellHeader : ViewCell
        {
            public OfferCellHeader()
            {

                Label headerlbl = new Label
                {
                    FontSize = AppConstants.TextSmallPlus,
                    TextColor = AppConstants.DarkGrayColor,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                    
                };
                headerlbl.SetBinding(Label.TextProperty, "LongName");

                var image = new Image
                {
                    Source = "help_icon",
                    HeightRequest = 32.0,
                    WidthRequest = 32.0,
                    VerticalOptions = LayoutOptions.Center,
                   
                };

                var headerlayout = new StackLayout
                {
                    Padding = new Thickness(5, 0, 0, 0),
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Children = { headerlbl, image }
                };
                // The whole header row is tappable, not just the icon; the tap sends the group's
                // Id as the command parameter.
                var tap = new TapGestureRecognizer();
                tap.SetBinding(TapGestureRecognizer.CommandProperty, "HeaderSelectedCommand");
                tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "Id");
                headerlayout.GestureRecognizers.Add(tap);
                Height = 30;                

                View = headerlayout;
            }
        }
        string notificationMessage = null;
    }
}
