/*
 * Loads the user's stored cards into a bindable list. It shows the page footer until the number
 * loaded matches the expected count, and exposes a flag for the case where there are no cards at
 * all.
 */
using ObdeTec.ShopAndSave;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using pelsarel;

namespace ObdeTec
{
    public class MyCardsListViewModel : BaseViewModel
    {

        private bool _isDeleteingCard = false;
        private List<Card> list = new List<Card>();

        public MyCardsListViewModel()
        {

        }

        public List<Card> List
        {
            get
            {
                return list;
            }
            set
            {
                if (list == value)
                {
                    return;
                }

                list = value;
                OnPropertyChanged ("List");
            }
        }

        /// <summary>
        /// On the main thread, this replaces the list and hides the footer only when the expected
        /// card count equals the loaded count; 2 loaded out of 3 expected keeps it visible.
        /// HasRegisteredCards depends on the list, so its notice is raised here.
        /// </summary>
        public void LoadData()
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread (() => {
                List = ShopAndSaveDatabase.Instance().GetCards();
                // CurrentPage must be a MyCardsPage, because the result is used without a null
                // check.
                var currentPage = CurrentPage as MyCardsPage;

                if (ShopAndSaveDatabase.Instance().GetExpectedNumberOfCards() == list.Count)
                    currentPage.HideFooter();
                else
                    currentPage.ShowFooter();

                OnPropertyChanged("HasRegisteredCards");
                                     
            });
        }

        public bool IsDeleteingCard
        {
            get
            {
                return _isDeleteingCard;
            }
            set
            {
                _isDeleteingCard = value;
                OnPropertyChanged("IsDeleteingCard");
            }
        }

        public ICommand ItemSelectedCommand
        {
            get
            {
                return new Command<Card>(
                    (item) => OnItemSelected(item)
                );
            }
        }

        /// <summary>
        /// True only when no cards are loaded and none are expected.
        /// </summary>
        public bool HasRegisteredCards
        {
            get
            {
                if (List.Count > 0 || ShopAndSaveDatabase.Instance().GetExpectedNumberOfCards() > 0)
                {
                    return false;
                }

                return true;
            }
        }
    
        /// <summary>
        /// Selecting a card has no effect.
        /// </summary>
        private void OnItemSelected(Card item)
        {
           //nothing
        }
    }
}
