using System;
using Xamarin.Forms;

namespace ObdeTec
{
	/// <summary>
	/// The survey terms, shown before Answer &amp; Save until the current version is accepted.
	/// Accepting records the version and replaces this page with the survey page.
	/// </summary>
	public class TermsConditionsPollfishPage : ContentPage
	{
		bool ignoreTaps;

		public TermsConditionsPollfishPage()
		{
			Title = AppConstants.StrPollFishTermsConditions;

			var acceptButton = new ButtonFont
			{
				Text = AppConstants.StrAccept,
				BackgroundColor = AppConstants.BlueColor,
				TextColor = Color.White
			};
			acceptButton.Clicked += OnAccept;

			Content = new StackLayout
			{
				Padding = new Thickness(0, 0, 0, 10),
				Children =
				{
					new WebView { Source = AppConstants.PollFishTC, VerticalOptions = LayoutOptions.FillAndExpand },
					acceptButton
				}
			};

			NavigationPage.SetBackButtonTitle(this, AppConstants.StrAppBarBack);
		}

		public async void OnAccept(object sender, EventArgs args)
		{
			if (ignoreTaps)
				return;
			ignoreTaps = true;

			ClientLog.Instance().AcceptPollFishTermsCondition();

			// Pushed first and this page removed afterwards, so Back from the survey page skips the
			// terms already accepted.
			await Navigation.PushAsync(new AnswerAndSavePage());
			Navigation.RemovePage(this);
		}
	}
}
