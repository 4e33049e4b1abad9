// Start-up, onboarding, the main page and deep links, run from the start as a user on a new phone:
// the app on the phone stand-in (stubs/Host) against the backend stand-in. A phone's server record
// is set beforehand through the server's own API, with the old API's credentials, as the app sends
// them.
using System;
using System.Threading.Tasks;
using BririNix;
using Xunit;

namespace ObdeTec.Tests
{
    /// <summary>
    /// Drives the app on a HostDriver phone from a cold start through terms, survey and intro, and
    /// checks both the screen text the host prints and, where the app talks to the server, the
    /// records the server then holds. ServerProfile writes a phone's server record first, so a test
    /// must call it before it starts the HostDriver for that number. The shared Service singleton
    /// is reset before each profile set-up and again in Dispose, so no test inherits another test's
    /// phone. AcceptTerms and AnswerSurvey are the common onboarding steps, and the tests that use
    /// them expect the terms page first, then the survey.
    /// </summary>
    public class StartupJobTests : IClassFixture<ServerFixture>, IDisposable
    {
        readonly ServerFixture server;

        public StartupJobTests(ServerFixture server)
        {
            this.server = server;
        }

        public void Dispose()
        {
            Service.Destroy();
        }

        async Task<Profile> ServerProfile(long phone, Action<Profile> change)
        {
            // Resets the singleton so that the Initialize below ties Profile.Get and Save to this
            // phone number, not to a number from an earlier call.
            Service.Destroy();
            Service.Instance.Initialize(phone, "Android 1.0", server.Url, ServerFixture.AppKey, ServerFixture.Secret);
            Profile profile = await Profile.Get();
            // Copies the end date the server reported into the field that is saved, so the record
            // is saved with the server's current period end.
            profile.EarningsEndDate = profile.ServerEarningsEndDate;
            // The caller's change runs after that copy, so it can still set any field; Save must
            // report success or the test fails here.
            change(profile);
            Assert.True(await profile.Save());
            return profile;
        }

        static void AcceptTerms(HostDriver phone)
        {
            phone.WaitFor("/ TermConditionsAcceptPage");
            phone.Send("check checkTerms");
            phone.Send("tap acceptButton");
        }

        static void AnswerSurvey(HostDriver phone)
        {
            phone.WaitFor("/ UserProfilePage");
            // Every survey field is filled before submitting, because submitting with fields
            // missing keeps the survey open behind an alert, as the onboarding test shows.
            phone.Send("pick dob 1980-05-01");
            phone.Send("tap genderFemaleRadio");
            phone.Send("type zipcode 94105");
            phone.Send("pick maritalStatus Married");
            phone.Send("pick income $50,000");
            phone.Send("tap childrenNoRadio");
            phone.Send("tap submitButton");
        }

        [Fact]
        public void A_phone_with_no_number_stops_at_the_No_SIM_alert()
        {
            // An empty line-one number is the case under test: the app shows the SIM alert and,
            // once it is answered, leaves the screen without ever starting FormsActivity.
            using (var phone = new HostDriver(server.Url, line1Number: ""))
            {
                phone.WaitFor("dialog \"SIM error");
                phone.Send("answer OK");
                phone.WaitFor("(no app on the screen)");
                Assert.DoesNotContain("FormsActivity", phone.Output);
            }
        }

        [Fact]
        public async Task Onboarding_takes_a_returning_customer_from_the_terms_to_this_periods_earnings()
        {
            const long number = 5551230901;
            // Seeds the server's current period with one survey worth 125 cents, so the main page
            // later shows 1 dollar and 25 cents and the earnings page shows $1.25.
            Profile record = await ServerProfile(number, p => p.TCAccepedVersion = 1);
            Amount amount = await Amount.Get(record.ServerEarningsEndDate);
            amount.SurveyCount = 1;
            amount.SurveyAmount = 125;
            Assert.True(await amount.Save());

            using (var phone = new HostDriver(server.Url, line1Number: number.ToString()))
            {
                phone.WaitFor("/ TermConditionsAcceptPage");
                phone.Send("tap privayPolicy");
                phone.WaitFor("/ WebViewPage \"Privacy Policy\"");
                phone.Send("back");
                // Tapping accept before the box is checked must leave the terms page open; the
                // assertion after the check proves the page is still there.
                phone.Send("tap acceptButton");
                phone.Send("check checkTerms");
                Assert.Contains("/ TermConditionsAcceptPage", phone.WaitFor("checkbox checkTerms [x]"));
                phone.Send("tap acceptButton");

                phone.WaitFor("/ UserProfilePage");
                // Submitting the empty survey marks the missing fields with an asterisk and raises
                // an alert, which is answered before the survey is filled in.
                phone.Send("tap submitButton");
                string missing = phone.WaitFor("label zipcodeMissing \"*\"");
                Assert.Contains("label genderMissing \"*\"", missing);
                phone.Send("answer OK");
                AnswerSurvey(phone);

                phone.WaitFor("/ PageIntroContent");
                phone.Send("tap \"Get Started\"");
                string main = phone.WaitFor("/ MainPage");
                Assert.Contains("label expectSavingsDollar \"1\"", main);
                Assert.Contains("label expectSavingsCents \"25\"", main);

                phone.Send("tap payout");
                phone.WaitFor("dialog \"Payout Date: Any savings between");
                phone.Send("answer OK");
                phone.Send("tap expectSavingsDollar");
                Assert.Contains("label answerAndSave \"$1.25\"", phone.WaitFor("/ EarningsPage"));
            }
        }

        [Fact]
        public async Task A_returning_customers_unlocks_reach_the_backends_limit_record()
        {
            const long number = 5551230905;
            await ServerProfile(number, p => p.TCAccepedVersion = 1);

            using (var phone = new HostDriver(server.Url, line1Number: number.ToString()))
            {
                AcceptTerms(phone);
                AnswerSurvey(phone);
                phone.Send("tap \"Get Started\"");
                phone.WaitFor("/ MainPage");
                // The boot broadcast must not add a third swipe, because the check below expects
                // exactly 2.
                phone.Send("unlock");
                phone.Send("unlock");
                phone.Send("broadcast boot");
                // Polls the server's record every 100 ms for up to 600 tries, about a minute,
                // since the app reports unlocks in the background; the assertion after the loop
                // turns a timeout into a count mismatch.
                for (int i = 0; i < 600 && (await Limit.Get()).SwipesPerSwipeMinutesCounter != 2; i++)
                    await Task.Delay(100);
                Assert.Equal(2, (await Limit.Get()).SwipesPerSwipeMinutesCounter);
            }
        }

        [Fact]
        public async Task The_servers_subscriber_state_shows_its_notice_after_the_terms()
        {
            const long nonCarrier = 5551230903, prepaid = 5551230902;
            // Two numbers with different subscriber states on the server, each driven by its own
            // phone at the same time.
            await ServerProfile(nonCarrier, p => p.SubscriberState = Profile.SUBSCRIBER_NON_JALVARIA);
            await ServerProfile(prepaid, p => p.SubscriberState = Profile.SUBSCRIBER_PRE_PAID);

            using (var first = new HostDriver(server.Url, line1Number: nonCarrier.ToString()))
            using (var second = new HostDriver(server.Url, line1Number: prepaid.ToString()))
            {
                AcceptTerms(first);
                AcceptTerms(second);

                // After the non-carrier notice, onboarding goes on to the intro; the prepaid
                // notice closes the app instead.
                first.WaitFor("/ ErrorContactPage \"Join");
                first.Send("tap finishButton");
                first.WaitFor("/ PageIntroContent");

                second.WaitFor("/ ErrorContactPage \"Prepaid");
                second.Send("tap finishButton");
                second.WaitFor("(no app on the screen)");
            }
        }

        [Fact]
        public void A_deep_link_waits_through_onboarding_then_opens_its_page()
        {
            // The deep link is the second argument and the number the third; the link must not
            // open until onboarding has ended.
            using (var phone = new HostDriver(server.Url, "jalvaria://deeplink.example/shopandsave", "5551230904"))
            {
                phone.WaitFor("/ TermConditionsAcceptPage");
                phone.Send("check checkTerms");
                Assert.Contains("/ TermConditionsAcceptPage", phone.WaitFor("checkbox checkTerms [x]"));
                phone.Send("tap acceptButton");
                AnswerSurvey(phone);
                phone.WaitFor("/ PageIntroContent");
                // Output holds everything the host has printed, so this proves the linked page
                // never appeared during onboarding, not merely that it is absent from the current
                // screen.
                Assert.DoesNotContain("ShopAndSaveGrouponPage", phone.Output);
                phone.Send("tap \"Get Started\"");
                phone.WaitFor("/ ShopAndSaveGrouponPage");
                // Going back from the linked page lands on the main page, so the link opened on
                // top of it.
                phone.Send("back");
                phone.WaitFor("/ MainPage");
            }
        }
    }
}
