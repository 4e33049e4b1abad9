/*
 * Loads one URL into a web view with a running spinner over it. Navigated either stops the spinner
 * or calls ShowError, which swaps the web view for the error label.
 */
using Xamarin.Forms;

namespace ObdeTec
{
	/// <summary>
	/// Shows one web page under the given title. Without a connection, or when the page fails to
	/// load, an error text takes the web view's place.
	/// </summary>
	public class WebViewPage : ContentPage
	{
		WebView browser;
		Label errorLabel;
		ActivityIndicator busy;

		public WebViewPage(string url, string title)
		{
			Title = title;

			browser = new WebView
			{
				Source = url,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			browser.Navigated += OnNavigated;

			errorLabel = new Label
			{
				Text = AppConstants.StrErrorLoadingPage,
				TextColor = AppConstants.DarkGrayColor,
				FontSize = AppConstants.TextSmallPlus,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalOptions = LayoutOptions.Center,
				IsVisible = false
			};

			busy = new ActivityIndicator
			{
				IsRunning = true,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};

			// A Grid with no rows or columns puts all three views in one cell, so the label and
			// spinner sit over the web view.
			Content = new Grid
			{
				Children = { browser, errorLabel, busy }
			};

			// Checked only at construction; the source is still set, but the web view is hidden.
			if (!DependencyService.Get<INetworkUtils>().IsConnectionAvailable())
				ShowError();

			NavigationPage.SetBackButtonTitle(this, AppConstants.StrAppBarBack);
		}

		void OnNavigated(object sender, WebNavigatedEventArgs e)
		{
			// Any result other than Success shows the error, so a failed load never leaves the
			// spinner running.
			if (e.Result != WebNavigationResult.Success)
				ShowError();
			else
				busy.IsRunning = false;
		}

		void ShowError()
		{
			busy.IsRunning = false;
			browser.IsVisible = false;
			errorLabel.IsVisible = true;
		}
	}
}
