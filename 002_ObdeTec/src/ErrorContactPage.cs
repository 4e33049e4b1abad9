/*
 * Shows a blocking notice for a subscriber who cannot use the app, worded by the reason code
 * passed in. For REASON_NON_JALVARIA it offers a link page and a phone call, and its finish button
 * goes on to onboarding or the main page. For any other reason it shows an unsupported-plan
 * message and hands completion to the finish delegate set by whoever created the page.
 */
using System;
using Xamarin.Forms;
using ObdeTec.ShopAndSave;

namespace ObdeTec
{	
	public partial class ErrorContactPage : ContentPage
	{
		private int reason;
		
		/// <summary>
		/// Called by OnFinish for every reason other than REASON_NON_JALVARIA and invoked directly,
		/// so the creator assigns it before the page can be finished.
		/// </summary>
		public Action finish;

		public ErrorContactPage (int reason)
		{
			InitializeComponent ();
			
            this.reason = reason;
			if (reason == BririNix.UserContactRequest.REASON_NON_JALVARIA) {
				Title = AppConstants.StrJoinJALVARIA;
				line1.Text = AppConstants.StrSubscriberNonJalvariaTitle;
				line2.Text = AppConstants.StrSubscriberNonJalvariaBody1;
				line3.Text = AppConstants.StrSubscriberNonJalvariaBody2;
				line4.Text = AppConstants.StrSubscriberNonJalvariaBody3;
				finishButton.Text = AppConstants.StrContinue;
				line2.Clicked += OnSwitchClicked;
				line3.Clicked += OnInfoClicked;
			} else {
				Title = AppConstants.StrPrepaidCustomer;
				line1.Text = AppConstants.StrSubscriberUnSupportPlanTitle;
				line2.Text = AppConstants.StrSubscriberUnSupportPlanBody;
				line3.IsVisible = false;
				line4.IsVisible = false;

				finishButton.Text = AppConstants.StrExit;
				if (Device.OS == TargetPlatform.iOS)
				{
					finishButton.IsVisible = false;
				}
			}
		}

		protected override bool OnBackButtonPressed()
		{
			/* disable the back button too */
			return true;
		}

		public void OnFinish(object sender, EventArgs args)
		{
			if (reason == BririNix.UserContactRequest.REASON_NON_JALVARIA) {
				ObdeTec.Data.AppData appData = ObdeTecDatabase.Instance().GetAppData ();
				// The onboarding flag is cleared and saved before navigating, so only the first
				// finish goes to the intro and later ones go straight to the main page.
				if ((appData.ApplicationFlags & ObdeTec.Data.AppData.AppFlags.ShowOnBoarding) == ObdeTec.Data.AppData.AppFlags.ShowOnBoarding) {
					appData.ApplicationFlags &= ~ObdeTec.Data.AppData.AppFlags.ShowOnBoarding;
					ObdeTecDatabase.Instance ().SaveAppData (appData);
					App.Application.SetIntroPage ();
				} else {
					App.Application.SetMainPage ();
				}
			} else {
				finish();
			}
		}

		public async void OnSwitchClicked(int data)
		{
			App.Application.lastLink = AppConstants.SwitchLink;

			await Navigation.PushAsync (new WebViewPage (AppConstants.SwitchLink, AppConstants.StrWhySwitch));
		}

		private void OnInfoClicked(int data)
		{
			Device.OpenUri (new Uri("tel:18005550100"));
		}
	}
}
