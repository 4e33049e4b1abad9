/*
 * Runs the profile survey page's submit handler without a renderer and checks the validation it
 * shows. The constructor routes every page alert through MessagingCenter into the alert field and
 * answers each with false, and Dispose removes that subscription so it does not outlive the test.
 * Each test builds a page with NewPage, fills some fields by their XAML names, submits, and then
 * checks the alert text and which "missing" markers are visible.
 */
using System;
using System.Reflection;
using System.Threading;
using ObdeTec;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace ObdeTec.Tests
{
	public class ProfileSurveyTests : IDisposable
	{
		string alert;

		public ProfileSurveyTests()
		{
			TestPhone.NewNumber();
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) =>
			{
				alert = args.Message;
				// Completing the alert's result lets the page's awaited DisplayAlert return
				// instead of waiting forever.
				args.SetResult(false);
			});
		}

		public void Dispose()
		{
			MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
		}

		/// <summary>
		/// A survey page whose alerts reach MessagingCenter, as a shown page's would. The plain
		/// context keeps the runner from waiting on the page's async void handlers, which never
		/// finish without a renderer (a scroll, for one).
		/// </summary>
		static UserProfilePage NewPage()
		{
			var page = new UserProfilePage(false);
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(page, true);
			return page;
		}

		static bool Missing(Page page, string name)
		{
			// Returns true when the named marker view is showing, which is how the page flags an
			// answer it rejected.
			return page.FindByName<View>(name).IsVisible;
		}

		[Fact]
		public void EmptySurveyMarksEveryAnswerAndWarnsAboutAge()
		{
			UserProfilePage page = NewPage();

			page.OnSubmitClicked(null, EventArgs.Empty);

			Assert.Equal(AppConstants.StrUnderAge, alert);
			// With nothing answered, every marker must be visible, even though the age warning is
			// the only alert raised.
			foreach (string name in new[] { "dobMissing", "genderMissing", "zipcodeMissing", "missingMaritalStatus", "incomeMissing", "childrenMissing" })
				Assert.True(Missing(page, name), name);
		}

		[Fact]
		public void BadZipCodeAloneGetsItsOwnMessage()
		{
			UserProfilePage page = NewPage();
			// Every other answer is filled with a valid choice, so the zip code is the only field
			// the page can reject.
			page.FindByName<DatePicker>("dob").Date = new DateTime(1980, 1, 1);
			page.FindByName<RadioView>("genderFemaleRadio").Selected = true;
			page.FindByName<Picker>("maritalStatus").SelectedIndex = 1;
			page.FindByName<Picker>("income").SelectedIndex = 1;
			page.FindByName<RadioView>("childrenNoRadio").Selected = true;
			page.FindByName<Entry>("zipcode").Text = "123";

			page.OnSubmitClicked(null, EventArgs.Empty);

			Assert.Equal(AppConstants.StrCheckZipCode, alert);
			Assert.True(Missing(page, "zipcodeMissing"));
			Assert.False(Missing(page, "dobMissing"));
			Assert.False(Missing(page, "genderMissing"));
			Assert.False(Missing(page, "missingMaritalStatus"));
		}
	}
}
