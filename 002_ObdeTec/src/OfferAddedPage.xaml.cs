/*
 * Confirms that one offer has been linked to a card, listing that single offer by binding the list
 * to the page's own List property. A notification is raised through ShowNotifcationPanel every
 * time the page appears.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using XLabs;
using System.Runtime.CompilerServices;

namespace ObdeTec
{
    public partial class OfferAddedPage : ContentPage
    {
        public class Offer
        {
            public Offer() { }
            /// <summary>
            /// Formatted from RewardsCents on each read by Utils.GetStringFromAmountNoZero.
            /// </summary>
            public string Savings
            {
                get
                {
                    return Utils.GetStringFromAmountNoZero(RewardsCents);
                }
            }
            public string Title { set; get; }
            public string FinePrint1 { set; get; }
            public int RewardsCents { set; get; }
            public string Card { set; get; }
        }
        

        public Action<string> ShowNotifcationPanel;

		public OfferAddedPage (string title, string fineprint, int rewardcents, string card)
        {
			InitializeComponent ();
            
            Title = AppConstants.StrMyLinkedOffers;
			data.Add(new Offer() { Title = title, FinePrint1 = fineprint, RewardsCents = rewardcents, Card = card });
			// The page is its own binding context, so the "List" binding below reads the List
			// property.
			this.BindingContext = this;
			list.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "List");
			list.SeparatorColor = Color.Silver;
		}

		public List<Offer> List
		{
			get { return data; }
			// Has no change notification, so assigning a new list after binding won't refresh the
			// view.
			set
			{
				if (data == value)
					return;
				data = value;
			}
		}

      
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
            // Invoked with no null check, so the delegate must be set before the page is shown.
            ShowNotifcationPanel(AppConstants.StrOfferAddedToCard);
        }
		
        public async void OnHelpButtonClicked(object sender, EventArgs e)
        {
            await DisplayAlert(string.Empty, AppConstants.StrPendingHelp, AppConstants.StrOK);
        }

        /// <summary>
        /// Initialized at declaration, so it exists before the constructor adds the offer.
        /// </summary>
        public List<Offer> data = new List<Offer>();

    }
}
