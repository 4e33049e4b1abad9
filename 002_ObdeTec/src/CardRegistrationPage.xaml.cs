/*
 * Hosts an embedded web page for card registration and watches where it navigates. The constructor
 * builds the start address from stored settings and records the two hosts allowed to load inside
 * the browser; links to any other host are passed to the system and cancelled. When a page at the
 * card-linked URL with an id query finishes loading, a notification is shown and a script is
 * injected once that reports hash changes back through a native callback. A hash containing
 * "#success" then rearranges the navigation stack so that popping lands on MyCardsPage, increments
 * the card tracker and pops.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

using BririNix;
using System.Net;

namespace ObdeTec
{
    public partial class CardRegistrationPage : ContentPage
    {
        /// <summary>
        /// Stays false if setup fails, so InjectJavascript does nothing; it is cleared after the
        /// first injection so the script and callback are registered only once.
        /// </summary>
        bool inject = false;
        public Action<string> ShowNotifcationPanel;
        /// <summary>
        /// Set in BrowserNavigating and consumed in BrowserNavigated, which carries the decision
        /// from the start of a navigation to its completion.
        /// </summary>
        bool showNotifcationPanel = false;

        Page previousPage;

        bool _isLoading = false;
        List<string> allowableAuthorities = new List<string>();

        public CardRegistrationPage (Page pushedFromPage)
		{
            InitializeComponent();
            previousPage = pushedFromPage;

            BindingContext = this;


            ObdeTec.ShopAndSave.Settings settings = ShopAndSaveDatabase.Instance().GetSettings();
            try
            {
                // User values are URL-encoded so characters such as '@' or '&' in the email cannot
                // break the query string.
                browser.Source = settings.CardLinkedRedirectUrl + "?pid=" + settings.CardLinkedPid + "&email=" + WebUtility.UrlEncode(settings.CardLinkedUserEmailAddress) + "&uid=" + WebUtility.UrlEncode(settings.UserUuid);
                // The Uri constructors throw on a malformed setting, which sends control to the
                // catch block before the event handlers are attached.
                allowableAuthorities.Add(new Uri(settings.CardLinkedUrl).Authority);
                allowableAuthorities.Add(new Uri(settings.CardLinkedRedirectUrl).Authority);
                browser.Navigating += BrowserNavigating;
                browser.Navigated += BrowserNavigated;
                inject = true;
                IsLoading = true;
            }
            catch (Exception)
            {
                browser.IsVisible = false;
                errorLabel.IsVisible = true;
            }


		}
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        private void BrowserNavigating(object sender, WebNavigatingEventArgs e)
        {
            Uri uri = new Uri(e.Url);
            // Only the hosts of CardLinkedUrl and CardLinkedRedirectUrl stay in the embedded
            // browser; every other host opens externally.
            if (!allowableAuthorities.Contains(uri.Authority))
            {
                try
                {

                    Device.OpenUri(uri);
                }
                catch (Exception)
                {
                }
                // Cancelled even if opening externally failed, so a foreign page never loads
                // inside this browser.
                e.Cancel = true;
                return;
            }

            ObdeTec.ShopAndSave.Settings settings = ShopAndSaveDatabase.Instance().GetSettings();
            // Matches only the card-linked URL followed directly by "?id=", for example
            // CardLinkedUrl + "?id=42".
            if (e.Url.StartsWith(settings.CardLinkedUrl + "?id="))
            {
                showNotifcationPanel = true;
            }


        }
        private void BrowserNavigated(object sender, WebNavigatedEventArgs e)
		{
            IsLoading = false;

            if (e.Result == WebNavigationResult.Failure)
            {
                browser.IsVisible = false;
                errorLabel.IsVisible = true;
            }
            else
            {
                if (showNotifcationPanel)
                {

                    IsLoading = false;
                    ShowNotifcationPanel(AppConstants.StrCouponsInformation);
                    showNotifcationPanel = false;
                    InjectJavascript();
                }
            }

           
        }

        /// <summary>
        /// Runs on each hash change reported by the injected script; only a URL containing
        /// "#success" finishes registration.
        /// </summary>
        void CardRegistrationComplete()
        {
            string url = browser.GetUrl();
            if (url != null)
            {
                if (url.Contains("#success"))
                {
                    // The stack is adjusted before popping so the pop reveals MyCardsPage rather
                    // than the page that opened this one.
                    ModifyStack();
                    ShopAndSaveDatabase.Instance().IncrementCardTracker();
                    Navigation.PopAsync();
                }
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                OnPropertyChanged("IsLoading");
            }
        }

        void InjectJavascript()
        {
            if (inject)
            {
                // The page script calls Native with the name "onhashchange", which is matched by
                // the callback registered below.
                browser.InjectJavaScript("window.onhashchange = function() { Native('onhashchange', \"#\"); };");

                browser.RegisterCallback("onhashchange", (s) =>
                {
                    // The callback may arrive off the UI thread, and the navigation calls need the
                    // main thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        CardRegistrationComplete();
                    });
                });
                inject = false;
            }
        }


        /// <summary>
        /// When opened from MyCardsPage the stack is already correct. From the offer list,
        /// MyCardsPage is inserted beneath this page. From a single offer, that offer page is also
        /// removed, so the back stack becomes MyCardsPage directly. Any other opener leaves the
        /// stack unchanged.
        /// </summary>
        void ModifyStack()
        {
            if (previousPage.GetType() == typeof(MyCardsPage))
            {
                return;
            }
            else if (previousPage.GetType() == typeof(CardLinkedOfferListPage))
            {
                Navigation.InsertPageBefore(new MyCardsPage(), this);
            }
            else if (previousPage.GetType() == typeof(CardLinkedOfferPage))
            {
                Navigation.InsertPageBefore(new MyCardsPage(), this);
                Navigation.RemovePage(previousPage);
            }
        }

    }
}
