/*
 * Shows the opt-out screen; clicking its body opens the privacy statement in a WebViewPage, and
 * the back button shows the shared back title.
 */
using System;

using Xamarin.Forms;
using XLabs;
using System.Runtime.CompilerServices;

namespace ObdeTec
{
    public partial class OptingOutPage : ContentPage
    {
        public OptingOutPage()
        {
            InitializeComponent();
            Xamarin.Forms.NavigationPage.SetBackButtonTitle(this, AppConstants.StrAppBarBack);
            body.Clicked += OnBodyClicked;
        }

		/// <summary>
		/// The int argument is not used; every click opens the same privacy link.
		/// </summary>
		public async void OnBodyClicked(int data)
		{			
			await this.Navigation.PushAsync(new WebViewPage(AppConstants.PrivacyStatementLink, AppConstants.StrPrivacyPolicy));
		}
	}
}
