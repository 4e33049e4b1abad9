/*
 * Drives a paged list of affiliate offers for one category and an optional subcategory, along with
 * the state flags a page binds to. LoadData runs on the main thread and reads the stored UI data.
 * With no division stored it asks the user to set a location. Otherwise it refreshes the position
 * fix when it is more than an hour old, then requests the next page of up to 20 offers from the
 * message controller. Results arrive in OffersReceived, which appends new offers, picks the state
 * and shows or hides the page footer. Every State assignment raises change notices for all derived
 * flags.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

using ObdeTec.ShopAndSave;
using pelsarel;

using XLabs.Platform.Services.Geolocation;

namespace ObdeTec
{
    public class AffiliatesListViewModel : BaseViewModel
    {
        /// <summary>
        /// The page's four display modes; each one is exposed to bindings through a matching Is...
        /// property.
        /// </summary>
        public enum eState { Loading, ShowingOffers, ShowingNoOffers, ShowingSetLocation }

        /// <summary>
        /// Captured when the object is built, so construction must happen on a thread with a
        /// synchronization context, or FromCurrentSynchronizationContext throws; GetPosition uses
        /// it to run its continuation on that context.
        /// </summary>
        private readonly TaskScheduler scheduler = TaskScheduler.FromCurrentSynchronizationContext();
        /// <summary>
        /// Page size sent with each request; a batch at least this large also makes the footer
        /// appear.
        /// </summary>
        private const int TAKE = 20;
        /// <summary>
        /// Observable, so offers appended by OffersReceived appear in a bound view without the
        /// collection being replaced.
        /// </summary>
        ObservableCollection<AffiliateOffer> list = new ObservableCollection<AffiliateOffer>();
        IGeolocator geolocator;
        /// <summary>
        /// A new source is created on every GetPosition call.
        /// </summary>
        System.Threading.CancellationTokenSource cancelSource;

        private eState _state;
        private string _noOffersAvailableMessage;
        private string _locationFilterText;
        private string _subCategoryFilterText;

        // contructor
        // category - the category of offers for this list
        // subcategory - the subcategory of offers - null being ALL
        public AffiliatesListViewModel(string category = null, string subcategory = null)
        {
            // A null argument leaves that filter unset; the SubCategoryFilterText getter shows an
            // unset subcategory as the all-offers text.
            if (category != null)
            {
                CategoryFilterText = category;
            }

            if (subcategory != null)
            {
                SubCategoryFilterText = subcategory;
            }
        }

        public ObservableCollection<AffiliateOffer> List
        {
            get
            {
                return list;
            }
            set
            {
                // Reference comparison only, so assigning the same instance raises no notice.
                if (list == value)
                {
                    return;
                }

                list = value;
                OnPropertyChanged("List");
            }
        }

        /// <summary>
        /// Pass reset to clear the held offers so the next request starts again at index 0;
        /// otherwise the call loads the page after the last held offer.
        /// </summary>
        public void LoadData(bool reset = false)
        {
            // The work is queued on the main thread, so LoadData returns before any request has
            // finished.
            Device.BeginInvokeOnMainThread(async () =>
                {
                    if (reset)
                    {
                        List.Clear();
                    }

                    // see if we have our division set

                    UIData ui = ShopAndSaveDatabase.Instance().GetUIData();

                    // A null division means no location has been chosen, so no request is made.
                    if (ui.DivisionName == null)
                    {
                        State = eState.ShowingSetLocation;
                    }
                    else
                    {
                        State = eState.Loading;

                        if (ui.DivisionName == AppConstants.StrUseMyLocation)
                        {
                            LocationFilterText = AppConstants.StrUsingYourLocation;

                            // see if we need a new position fix based on our update period

                            if (ui.LocationLastFetched < DateTime.UtcNow.AddHours(-1))
                            {
                                // Runs when the stored fix is older than one hour; a fix fetched
                                // 90 minutes ago counts as stale and triggers a new lookup.
                                await GetPosition();
                                // Read again because GetPosition stores the new coordinates
                                // through UpdateDivision, and ui.Lat and ui.Lng below must use
                                // them.
                                ui = ShopAndSaveDatabase.Instance().GetUIData();
                            }
                        }
                        else
                        {
                            LocationFilterText = ui.DivisionName;
                        }

                        NoOffersAvailableMessage = AppConstants.StrNoAffiliateOffers;

                        try
                        {
                            // The handler is attached only around the request and removed after
                            // success, a general failure and a request already running.
                            ShopAndSaveDatabase.Instance().AffiliateOffersReceivedObservers += OffersReceived;
							// The start index is one past the Index of the last held offer, or 0
							// when the list is empty; if the last offer has Index 19, the request
							// asks for 20 offers starting at 20. A subcategory equal to the
							// all-offers text is sent as null.
							await MessageController.Instance().GetMessages(Messages.CategoryAffiliateOffers, null, List.Count > 0 ? List[List.Count - 1].Index + 1 : 0, TAKE, ui.Lat, ui.Lng, CategoryFilterText, _subCategoryFilterText == AppConstants.StrAllOffers ? null : _subCategoryFilterText);
                        }
                        catch(RequestAlreadyRunningException)
                        {
                            ShopAndSaveDatabase.Instance().AffiliateOffersReceivedObservers -= OffersReceived;
                            // Returns without touching State, so the Loading state set above is
                            // kept.
                            return;
                        }
                        catch (System.Exception e)
                        {

                            // Any other failure shows the data-connection message and the
                            // no-offers state.
                            NoOffersAvailableMessage = AppConstants.StrNoAffiliateOffersDataConnection;
                            State = eState.ShowingNoOffers;
                        }

                        ShopAndSaveDatabase.Instance().AffiliateOffersReceivedObservers -= OffersReceived;
                    }
                }
            );
        }

        /// <summary>
        /// Adds each offer unless its Id is "-1" or an offer with that Id is already held; each
        /// check scans the whole list. The footer depends on the size of the incoming batch, not on
        /// how many were added: a batch of 20 shows it and a batch of 7 hides it. Exceptions are
        /// logged and not rethrown, and the data-usage callback runs in every case.
        /// </summary>
        public void OffersReceived(List<AffiliateOffer> offers)
        {
            try
            {
                foreach (var offer in offers)
                {
                    if (offer.Id != "-1" && List.FirstOrDefault(x => x.Id == offer.Id) == null)
                    {
                        List.Add(offer);
                    }
                        
                }

                if (List.Count == 0)
                {
                    State = eState.ShowingNoOffers;
                }
                else
                {
                    State = eState.ShowingOffers;

                    var page = CurrentPage as AffiliateOfferListPage;

                    if (offers.Count >= TAKE)
                    {
                        page.ShowFooter();
                    }
                    else
                    {
                        page.HideFooter();
                    }
                }
            }
            catch (Exception e)
            {
                App.LogMessage("AffiliatesListViewModel", e.Message, true);
            }

            // need to flow progress counter changes to UI      

            if (App.UpdateDataUsage != null)
                App.UpdateDataUsage();    
        }

        /// <summary>
        /// Each read builds a new Command object.
        /// </summary>
        public System.Windows.Input.ICommand ItemSelectedCommand
        {
            get
            {
                return new Command<AffiliateOffer>((item) => OnItemSelected(item));
            }
        }

        /// <summary>
        /// A null item is ignored; otherwise CurrentPage must be an AffiliateOfferListPage or the
        /// cast throws.
        /// </summary>
        private void OnItemSelected(AffiliateOffer item)
        {
            if (item != null)
                ((AffiliateOfferListPage)CurrentPage).OnItemSelected(item);
        }

        /// <summary>
        /// Returns 0 when geolocation is switched off on Android, -1 when the lookup throws, and 1
        /// otherwise; a successful fix is saved as the use-my-location division. The timeout value
        /// goes straight to the geolocator.
        /// </summary>
        public async Task<int> GetPosition(int timeout = 30000)
        {
            geolocator = DependencyService.Get<IGeolocator>();

            if (Device.OS == TargetPlatform.Android && ! geolocator.IsGeolocationEnabled)
            {
                return 0;
            }

            cancelSource = new System.Threading.CancellationTokenSource();
            // A position error cancels the pending request instead of waiting out the timeout,
            // for as long as this request runs.
            EventHandler<PositionErrorEventArgs> onPositionError = (sender, e) => cancelSource.Cancel();
            geolocator.PositionError += onPositionError;

            try
            {
                geolocator.DesiredAccuracy = 100;
                // The continuation runs on the captured scheduler. IsCompleted is also true for
                // faulted or cancelled tasks; in those cases reading Result throws, the
                // continuation faults, and the await ends in the catch, which returns -1.
                await geolocator.GetPositionAsync(timeout, cancelSource.Token, false).ContinueWith(t => {

                    if (t.IsCompleted)
                    {
                        ShopAndSaveDatabase.Instance().UpdateDivision(AppConstants.StrUseMyLocation, t.Result.Latitude, t.Result.Longitude);
                    }

                }, scheduler);
            } 
            catch (Exception) 
            {
                return -1;
            }
            finally
            {
                // Removing the handler in finally ensures it is detached whether the lookup
                // succeeds or fails.
                geolocator.PositionError -= onPositionError;
            }

            return 1;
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

        public bool IsShowingSetLocation
        {
            get
            {
                return _state == eState.ShowingSetLocation;
            }
        }

        public bool ShowFilterOptions
        {
            get
            {
                // Filter options stay hidden while loading and while the set-location prompt is
                // shown.
                return !(IsLoading || IsShowingSetLocation);
            }
        }

        /// <summary>
        /// The setter has no equality check, so every assignment raises all five notices, including
        /// the notice for ShowFilterOptions.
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
                OnPropertyChanged("IsShowingSetLocation");

                OnPropertyChanged("ShowFilterOptions");
            }
        }

        public void SaveFilter()
        {
            // Saves the raw subcategory value, not the tidied display text.
            ShopAndSaveDatabase.Instance().UpdateCategory(CategoryFilterText, _subCategoryFilterText);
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

        public string LocationFilterText
        {
            get
            {
                return _locationFilterText;
            }
            set
            {
                _locationFilterText = value;
                OnPropertyChanged("LocationFilterText");
            }
        }


        public string SubCategoryFilterText
        {
            get
            {
                // Gives the display form of the subcategory: null becomes the all-offers text and
                // any other value goes through TidyName. LoadData reads the raw field instead.
                return (_subCategoryFilterText == null) ? AppConstants.StrAllOffers :  TidyName(_subCategoryFilterText);
            }

            set
            {
                _subCategoryFilterText = value;
                OnPropertyChanged("SubCategoryFilterText");
            }
        }

        public string CategoryFilterText
        {
            get;
            set;
        }

        /// <summary>
        /// Replaces hyphens with spaces and then applies Utils.ToTitleCase; for example,
        /// "home-and-garden" becomes "home and garden" before title-casing. A null value would
        /// throw on Replace, which is why the getter checks for null first.
        /// </summary>
        public string TidyName(string value)
        {
            string decoratedName = value;

            // most commonly - could add more replacements
            decoratedName = decoratedName.Replace('-', ' ');

            decoratedName = Utils.ToTitleCase(decoratedName);

            return decoratedName;
        }

    }
}
