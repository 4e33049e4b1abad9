/*
 * Exercises App's choice of startup page and its deep-link navigation against the local database.
 * Each test's constructor calls TestPhone.NewNumber, clears any pending link and builds a new App.
 * Helpers write a profile and app flags straight into the database and call SetStartupPage, then
 * read the page on top of the NavigationPage that App.MainPage is cast to. The deep-link tests
 * first reach MainPage, then set the static App.RequestNavigateToPage and await NavigateToAsync.
 * They check the page pushed, its view model, the navigation stack and that the request was
 * cleared.
 */
using System.Linq;
using System.Threading.Tasks;
using ObdeTec;
using ObdeTec.Data;
using Xamarin.Forms;
using Xunit;

namespace ObdeTec.Tests
{
	public class AppTests
	{
		/// <summary>
		/// Built anew for every fact, since xUnit creates a new instance of the class per test.
		/// </summary>
		App app;

		public AppTests()
		{
			TestPhone.NewNumber();
			// RequestNavigateToPage is static, so a link set by an earlier test would otherwise
			// still be pending for this App.
			App.RequestNavigateToPage = null;
			app = new App();
		}

		/// <summary>
		/// Saves the stored profile as having accepted the rules' current TCVersion. In these tests
		/// gender -1 leads to the survey page, while 1 or 2 lets startup go past it.
		/// </summary>
		static Profile AcceptedProfile(int gender)
		{
			Profile profile = ObdeTecDatabase.Instance().GetProfile();
			profile.TCAcceptedDate = 1;
			profile.TCAcceptedVersion = ObdeTecDatabase.Instance().GetRules().TCVersion;
			profile.Gender = gender;
			ObdeTecDatabase.Instance().SaveProfile(profile);
			return profile;
		}

		/// <summary>
		/// Replaces the whole flag set rather than adding to it, so any flag saved before is
		/// cleared.
		/// </summary>
		static void SetFlags(AppData.AppFlags flags)
		{
			AppData appData = ObdeTecDatabase.Instance().GetAppData();
			appData.ApplicationFlags = flags;
			ObdeTecDatabase.Instance().SaveAppData(appData);
		}

		/// <summary>
		/// Accepted terms, gender 1 and no flags leave nothing for startup to show before MainPage.
		/// </summary>
		void ShowMainPage()
		{
			AcceptedProfile(1);
			SetFlags(AppData.AppFlags.None);
			app.SetStartupPage();
		}

		Page Shown()
		{
			// The cast relies on SetStartupPage wrapping its page in a NavigationPage; CurrentPage
			// is the top of that page's stack.
			return ((NavigationPage)app.MainPage).CurrentPage;
		}

		[Fact]
		public void StartupShowsTermsUntilTheCurrentVersionIsAccepted()
		{
			app.SetStartupPage();
			Assert.IsType<TermConditionsAcceptPage>(Shown());

			Profile profile = AcceptedProfile(1);
			// An accepted version that differs from the rules' version, here TCVersion + 1, still
			// counts as not accepted.
			profile.TCAcceptedVersion = ObdeTecDatabase.Instance().GetRules().TCVersion + 1;
			ObdeTecDatabase.Instance().SaveProfile(profile);
			app.SetStartupPage();
			Assert.IsType<TermConditionsAcceptPage>(Shown());

			profile.TCAcceptedVersion = ObdeTecDatabase.Instance().GetRules().TCVersion;
			// With the versions matching, the re-accept flag alone is enough to bring the terms
			// back.
			profile.NeedsToReAcceptTC = true;
			ObdeTecDatabase.Instance().SaveProfile(profile);
			app.SetStartupPage();
			Assert.IsType<TermConditionsAcceptPage>(Shown());
		}

		[Fact]
		public void StartupShowsTheSubscriberNoticeByState()
		{
			Profile profile = AcceptedProfile(1);
			SetFlags(AppData.AppFlags.ShowSubscriptionState);

			// Prepaid: shown on every start while the flag stays set.
			profile.SubscriberState = 2;
			ObdeTecDatabase.Instance().SaveProfile(profile);
			app.SetStartupPage();
			Assert.IsType<ErrorContactPage>(Shown());
			Assert.Equal(AppData.AppFlags.ShowSubscriptionState, ObdeTecDatabase.Instance().GetAppData().ApplicationFlags);

			// Other carrier: shown once, then the flag is cleared.
			profile.SubscriberState = 3;
			ObdeTecDatabase.Instance().SaveProfile(profile);
			app.SetStartupPage();
			Assert.IsType<ErrorContactPage>(Shown());
			Assert.Equal(AppData.AppFlags.None, ObdeTecDatabase.Instance().GetAppData().ApplicationFlags);
			app.SetStartupPage();
			// The previous start cleared the flag, so the same profile now reaches MainPage.
			Assert.IsType<MainPage>(Shown());
		}

		[Fact]
		public void StartupShowsSurveyThenIntroOnceThenMain()
		{
			AcceptedProfile(-1);
			SetFlags(AppData.AppFlags.ShowOnBoarding);
			app.SetStartupPage();
			// Gender -1 with ShowOnBoarding set sends startup to the survey page first.
			Assert.IsType<UserProfilePage>(Shown());

			AcceptedProfile(2);
			app.SetStartupPage();
			// With the survey answered, the intro appears on the next start only; the start after
			// that goes to MainPage.
			Assert.IsType<IntroPage>(Shown());

			app.SetStartupPage();
			Assert.IsType<MainPage>(Shown());
		}

		[Fact]
		public async Task DeepLinkOpensOffersWithCategoryAndSubcategory()
		{
			ShowMainPage();

			// The subcategory comes from the part after '#'. "b-c" is expected back as "B C", so
			// hyphens become spaces and each word is capitalised, while the category "a" is kept
			// as written.
			App.RequestNavigateToPage = "jalvaria://deeplink.example/affiliateoffers?category=a#subcategory=b-c";
			await app.NavigateToAsync();
			var model = (AffiliatesListViewModel)Shown().BindingContext;
			Assert.Equal("a", model.CategoryFilterText);
			Assert.Equal("B C", model.SubCategoryFilterText);
			Assert.Null(App.RequestNavigateToPage);

			// A link with only a category keeps it.
			App.RequestNavigateToPage = "jalvaria://deeplink.example/affiliateoffers?category=a";
			await app.NavigateToAsync();
			model = (AffiliatesListViewModel)Shown().BindingContext;
			Assert.Equal("a", model.CategoryFilterText);
			// The stack holds two pages, MainPage and one offers page, so the second link did not
			// push another offers page on top of the first.
			Assert.Equal(2, app.MainPage.Navigation.NavigationStack.Count);
		}

		[Fact]
		public async Task DeepLinkToThePageOnTopIsClearedToo()
		{
			ShowMainPage();

			App.RequestNavigateToPage = "jalvaria://deeplink.example/swipeandsave";
			await app.NavigateToAsync();
			Assert.IsType<SwipeAndSavePage>(Shown());
			Assert.Null(App.RequestNavigateToPage);

			// Linking again to the page already on top adds nothing to the stack, yet the request
			// is still cleared.
			App.RequestNavigateToPage = "jalvaria://deeplink.example/swipeandsave";
			await app.NavigateToAsync();
			Assert.Equal(2, app.MainPage.Navigation.NavigationStack.Count);
			Assert.Null(App.RequestNavigateToPage);
		}

		[Fact]
		public async Task DeepLinkToAnswerAndSaveAsksForTheSurveyTermsFirst()
		{
			ShowMainPage();

			App.RequestNavigateToPage = "jalvaria://deeplink.example/answerandsave";
			await app.NavigateToAsync();
			var terms = Assert.IsType<TermsConditionsPollfishPage>(Shown());

			// Calls the accept handler directly with a null sender and empty event args.
			terms.OnAccept(null, System.EventArgs.Empty);
			Assert.IsType<AnswerAndSavePage>(Shown());
			// After accepting, the survey terms page is no longer on the stack; AnswerAndSavePage
			// sits directly above MainPage.
			Assert.Equal(new[] { typeof(MainPage), typeof(AnswerAndSavePage) }, app.MainPage.Navigation.NavigationStack.Select(p => p.GetType()));
			// Accepting stores the rules' survey terms version on the profile.
			Assert.Equal(ObdeTecDatabase.Instance().GetRules().PollFishTCVersion, ObdeTecDatabase.Instance().GetProfile().PFTCAcceptedVersion);
		}
	}
}
