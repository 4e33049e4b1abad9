/*
 * Shows card-linked offers read from the local database. Before reading, LoadData fetches from the
 * server when nothing is stored or the last fetch was at least 24 hours ago. The offers are
 * filtered by the card type kept in CardFilter, which starts as the stored value. The state flags
 * and the no-offers message are set from the result, and CardFilterString builds the filter label
 * from the stored cards and the current filter.
 */
using System;

using Xamarin.Forms;
using System.Collections.Generic;

using ObdeTec.ShopAndSave;
using pelsarel;

namespace ObdeTec
{
    // want to be able to refresh offers every time we land on list
    // else we can end up with some out of date offers
    public class CardLinkedListViewModel : BaseViewModel
    {
        public enum eState { Loading, ShowingOffers, ShowingNoOffers }

        List<CardLinkedOffer> list = new List<CardLinkedOffer>();

        private eState _state;
        private string _noOffersAvailableMessage;
        private string _cardFilter;

        /// <summary>
        /// The filter starts as the stored card type.
        /// </summary>
        public CardLinkedListViewModel()
        {
            UIData ui = ShopAndSaveDatabase.Instance().GetUIData();
            CardFilter = ui.CardType;
        }

        public List<CardLinkedOffer> List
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
                OnPropertyChanged("List");
            }
        }

        public void LoadData()
        {
            Device.BeginInvokeOnMainThread(

                async () =>
                {
                    // Loading is shown here only when the list is empty, so offers already on
                    // screen stay visible when the cached data is reused.
                    if (List.Count == 0)
                        State = eState.Loading;

                    NoOffersAvailableMessage = AppConstants.StrNoffersAllEnrolled;

                    UIData ui = ShopAndSaveDatabase.Instance().GetUIData();

                    // Fetches when no offers are stored or the last fetch is 24 hours old or more.
                    // After 30 hours it fetches; after 5 hours, with offers stored, it uses the
                    // database as it is.
                    if (ShopAndSaveDatabase.Instance().GetCardLinkedOffersCount() == 0 || (DateTime.UtcNow - ui.OfferLastFetched).TotalHours >= 24)
                    {

                        State = eState.Loading;

                        try
                        {
                            await MessageController.Instance().GetMessages(Messages.CategoryCards | Messages.CategoryCardLinkedOffers, null, 0, 0, null, null, null, null);
                        }                            
                        
                        catch(RequestAlreadyRunningException)
                        {
                            // A request already in progress ends this call, so the state and list
                            // stay as they are.
                            return;
                        }
                        catch (Exception e)
                        {
                            // After a failure, the offers already in the database are still read
                            // below; only the message changes.
                            NoOffersAvailableMessage = AppConstants.StrNoOffersDataConnectionProblem;
                        }
                     }

                    // List is a plain List, so it is replaced and not modified in place; the
                    // setter's notice refreshes the view. The filter label is raised again because
                    // the fetch may have changed the stored cards.
                    List = ShopAndSaveDatabase.Instance().GetCardLinkedOffers(_cardFilter);
                    OnPropertyChanged("CardFilterString");

                    if (List.Count == 0)
                    {
                        // With a filter set, the message names the card; with no filter, the
                        // message from before is kept.
                        if (_cardFilter != null)
                        {
                            NoOffersAvailableMessage = string.Format(AppConstants.StrNoMatchingOffers, _cardFilter);
                        }
                        State = eState.ShowingNoOffers;
                    }
                    else
                    {
                        State = eState.ShowingOffers;
                    }
                }
            );
        }

        public System.Windows.Input.ICommand ItemSelectedCommand
        {
            get {
                return new Command<CardLinkedOffer>((item) => OnItemSelected(item));
            }
        }

        private void OnItemSelected(CardLinkedOffer item)
        {
            if (item != null)
                ((CardLinkedOfferListPage)CurrentPage).OnItemSelected(item);
        }

        public bool IsShowingOffers
        {
            get
            {
                return _state == eState.ShowingOffers;
            }
        }

        public bool IsShowingNoOffers
        {
            get
            {
                return _state == eState.ShowingNoOffers;
            }
        }

        public bool IsLoading
        {
            get
            {
                return _state == eState.Loading;
            }
        }

        /// <summary>
        /// Each assignment raises notices for all three flags, with no equality check.
        /// </summary>
        public eState State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                OnPropertyChanged("IsShowingOffers");
                OnPropertyChanged("IsLoading");
                OnPropertyChanged("IsShowingNoOffers");
            }
        }

        public string NoOffersAvailableMessage
        {
            get
            {
                return _noOffersAvailableMessage;
            }
            set
            {
                _noOffersAvailableMessage = value;
                OnPropertyChanged("NoOffersAvailableMessage");
            }
        }

        public string CardFilter
        {
            get
            {
                return _cardFilter;
            }

            set
            {
                _cardFilter = value;
                OnPropertyChanged("CardFilterString");
            }
        }

        /// <summary>
        /// The checks run in order. With no stored cards it gives the add-a-card text. Otherwise,
        /// with no filter it gives the generic filter text, and with a filter it gives the
        /// formatted card name.
        /// </summary>
        public string CardFilterString
        {
            get
            {
                if (ShopAndSaveDatabase.Instance().GetCards().Count == 0)
                {
                    return AppConstants.StrAddACard;
                }

                if (_cardFilter == null)
                {
                    return AppConstants.StrFilterOffers;
                }

                return string.Format(AppConstants.StrOffersForCard, Utils.FormatCardName(CardFilter));
            }
        }
    }
}
