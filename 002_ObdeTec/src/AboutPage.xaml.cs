/*
 * Builds a scrollable list of tappable rows, each a title with a detail line, separated by thin
 * rules. All rows share one tap recognizer, and OnTapped tells them apart by comparing the sender
 * with the stored row fields, then pushes the matching page. The ignoreTaps flag blocks repeated
 * pushes until OnAppearing clears it. Ten taps on the version row open a debug page.
 */
using System;

using Xamarin.Forms;
using ObdeTec.Data;

namespace ObdeTec
{
	public partial class AboutPage : ContentPage
	{
		/// <summary>
		/// Counts taps on the version row. It goes back to zero only when it reaches ten, and
		/// OnAppearing does not reset it, so taps add up across visits for as long as this page
		/// instance lives.
		/// </summary>
		private int debugCounter = 0;
		/// <summary>
		/// Set just before a push so that further taps are dropped while navigating. OnAppearing
		/// clears it when the page is shown again.
		/// </summary>
		private bool ignoreTaps = false; 
		/// <summary>
		/// Each row is kept in a field so OnTapped can find out which row raised the shared tap
		/// event by reference equality.
		/// </summary>
		private StackLayout savingsHistory;
		private StackLayout privayPolicy;
		private StackLayout termsConditions;
		private StackLayout optingOut;
		private StackLayout support;
		private StackLayout howItsWorks;
		private StackLayout settings;
		private StackLayout faq;
		private StackLayout profile;
		private StackLayout appVersion;

		public AboutPage ()
		{
			InitializeComponent ();
			ClientLog.Instance().RecordMetric(AppConstants.MetricPageViewed, "{\"name\":\"About\"}", Metric.eFlags.SendBuddy);

			// One recognizer is attached to every row, and the Tapped sender is the row that was
			// touched, which is how OnTapped picks the target.
			var gestureRecognizer = new TapGestureRecognizer ();
			gestureRecognizer.Tapped += OnTapped;

			savingsHistory = AddItem (AppConstants.StrSavingHistory, AppConstants.StrViewYouSavings);
			items.Children.Add (savingsHistory);
			savingsHistory.GestureRecognizers.Add (gestureRecognizer);
			// A separator follows every row except the last (version) row.
			items.Children.Add (AddSeperator ());

			privayPolicy = AddItem (AppConstants.StrPrivacyPolicy, AppConstants.StrReadPrivacyPolicy);
			items.Children.Add (privayPolicy);
			privayPolicy.GestureRecognizers.Add (gestureRecognizer);
			items.Children.Add (AddSeperator ());

			termsConditions = AddItem (AppConstants.StrTermsAndConditions, AppConstants.StrReadTermsAndConditions);
			items.Children.Add (termsConditions);
			termsConditions.GestureRecognizers.Add (gestureRecognizer);
			items.Children.Add (AddSeperator ());

			optingOut = AddItem (AppConstants.StrOptingOut, AppConstants.StrReadOptingOutPolicy);
			items.Children.Add (optingOut);
			optingOut.GestureRecognizers.Add (gestureRecognizer);
			items.Children.Add (AddSeperator ());

			support = AddItem (AppConstants.StrSupport, AppConstants.StrContactSupportTeam);
			items.Children.Add (support);
			support.GestureRecognizers.Add (gestureRecognizer);
			items.Children.Add (AddSeperator ());

			howItsWorks = AddItem (AppConstants.StrHowToSave, AppConstants.StrHowItWorks);
			items.Children.Add (howItsWorks);
			howItsWorks.GestureRecognizers.Add (gestureRecognizer);
			items.Children.Add (AddSeperator ());

			// The Settings row exists only on Android. On other platforms the settings field stays
			// null.
			if (Device.OS == TargetPlatform.Android) {
				settings = AddItem (AppConstants.StrSettings, AppConstants.StrObdeTecSettings);
				items.Children.Add (settings);
				settings.GestureRecognizers.Add (gestureRecognizer);
				items.Children.Add (AddSeperator ());
			}

			profile = AddItem (AppConstants.StrUpdateProfile, AppConstants.StrUpdateProfileDetails);
			items.Children.Add (profile);
			profile.GestureRecognizers.Add (gestureRecognizer);
			items.Children.Add (AddSeperator ());

			faq = AddItem (AppConstants.StrFAQ, AppConstants.StrFrequentlyAskedQuestions);
			items.Children.Add (faq);
			faq.GestureRecognizers.Add (gestureRecognizer);
			items.Children.Add (AddSeperator ());


			// Passing true greys the title. The detail text is the app version and the build
			// version joined by a space.
			appVersion = AddItem (AppConstants.StrAppVersion, App.AppVersion + " " + App.AppBuildVersion, true);
			items.Children.Add (appVersion);
			appVersion.GestureRecognizers.Add (gestureRecognizer);

			NavigationPage.SetBackButtonTitle (this, AppConstants.StrAppBarBack);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing ();
			// Re-enables taps once this page is visible again, for example after returning from a
			// pushed page.
			ignoreTaps = false;
		}

		async void OnTapped(object sender, EventArgs args)
		{
			// While the flag is set, taps are ignored, so double-tapping a row cannot push the
			// same page twice.
			if (ignoreTaps)
				return;
			if (sender == savingsHistory) {
				ignoreTaps = true;
				await Navigation.PushAsync (new SavingsPage ());
			}
			else if(sender == privayPolicy){
				ignoreTaps = true;
				await Navigation.PushAsync (new WebViewPage (AppConstants.PrivacyStatementLink, AppConstants.StrPrivacyPolicy));
			}
			else if(sender == termsConditions){
				ignoreTaps = true;
				await Navigation.PushAsync (new WebViewPage (AppConstants.TermsConditionsLink, AppConstants.StrTermsAndConditions));
			}
			else if(sender == optingOut){
				ignoreTaps = true;
				await Navigation.PushAsync (new OptingOutPage ());
			}
			else if(sender == support){
				ignoreTaps = true;
				await Navigation.PushAsync (new WebViewPage (AppConstants.SupportLink, AppConstants.StrSupport));
			}
			else if(sender == howItsWorks){
				ignoreTaps = true;
				await Navigation.PushAsync(new IntroPage(false));
			}
			else if (sender == settings) {
				ignoreTaps = true;
				await Navigation.PushAsync(new SettingPage());
			}
			else if (sender == profile) {
				ignoreTaps = true;
				await Navigation.PushAsync(new UserProfilePage(true));
			}
			else if (sender == faq) {
				ignoreTaps = true;
				await Navigation.PushAsync(new WebViewPage(AppConstants.FAQLink, AppConstants.StrFAQ));
			}
			else if (sender == appVersion) {
				// Tracing the count: taps one to nine only increment it. The tenth tap resets it
				// to 0, sets ignoreTaps and pushes DebugPage. Taps below ten never set ignoreTaps.
				debugCounter += 1;
				if(debugCounter >= 10){
					debugCounter = 0;
					ignoreTaps = true;
					await Navigation.PushAsync(new DebugPage());
				}
			}
		}

		/// <summary>
		/// Returns a vertical stack of two labels. The greyed flag changes only the title colour,
		/// and the detail label is always light grey.
		/// </summary>
		StackLayout AddItem(String title, String detail, Boolean greyed = false)
		{
			var titleLabel = new Label {
				Text = title,
				TextColor = greyed?AppConstants.LightGrayColor:AppConstants.DarkGrayColor,
				FontSize = AppConstants.TextLarge
			};
			var detailLabel = new Label {
				Text = detail,
				TextColor = AppConstants.LightGrayColor,
				FontSize = AppConstants.TextSmall
			};
			return new StackLayout {
				Orientation = StackOrientation.Vertical,
				Children = { titleLabel, detailLabel }
			};
		}

		/// <summary>
		/// Creates a half-unit, solid, silver line to place between rows.
		/// </summary>
		Separator AddSeperator()
		{
			return new Separator {
				Thickness = 0.5, 
				StrokeType = StrokeType.Solid,
				Color = Color.Silver
			};
		}
	}
}
