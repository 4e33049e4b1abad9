// Answer & Save from the start command: the row's ad-tracking check, the survey terms, the survey
// page on the survey SDK's stand-in, and a survey taken and credited.
using System;
using Xunit;

namespace ObdeTec.Tests
{
    public class AnswerAndSaveJobTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;

        public AnswerAndSaveJobTests(ServerFixture server)
        {
            this.server = server;
        }

        // A new phone, through terms, profile survey and intro to the main page. The host's
        // settings are read when it starts, so a setting given here holds for the whole run.
        HostDriver StartOnMainPage(string setting = null, string value = null)
        {
            HostDriver phone;
            if (setting != null)
                Environment.SetEnvironmentVariable(setting, value);
            try
            {
                phone = new HostDriver(server.Url);
            }
            finally
            {
                if (setting != null)
                    Environment.SetEnvironmentVariable(setting, null);
            }
            phone.Onboard();
            phone.WaitFor("/ MainPage", 120);
            return phone;
        }

        [Fact]
        public void A_survey_taken_after_accepting_its_terms_is_credited()
        {
            using (var phone = StartOnMainPage())
            {
                phone.Send("tap \"Answer & Save\"");
                phone.WaitFor("/ TermsConditionsPollfishPage");
                phone.Send("tap Accept");
                // The stand-in offers 50 cents; the seed rules' survey adjuster gives the user half.
                string screen = phone.WaitFor("button takeSurveyButton \"Take Survey\"");
                Assert.Contains("/ AnswerAndSavePage", screen);
                Assert.Contains("by $0.25 if you qualify", screen);

                phone.Send("tap \"Take Survey\"");
                screen = phone.WaitFor("you earned $0.25 off your next bill");
                Assert.Contains("label savingLabel \"$0.25\"", screen);

                // Back skips the accepted terms; the earnings include the survey.
                phone.Send("back");
                screen = phone.WaitFor("/ MainPage");
                Assert.Contains("label expectSavingsCents \"25\"", screen);

                // Accepted once, the terms are not asked again.
                phone.Send("tap \"Answer & Save\"");
                phone.WaitFor("/ AnswerAndSavePage");
            }
        }

        [Fact]
        public void With_ad_tracking_limited_the_row_prompts_and_stays()
        {
            using (var phone = StartOnMainPage("ANDROID_LIMIT_AD_TRACKING", "1"))
            {
                phone.Send("tap \"Answer & Save\"");
                string screen = phone.WaitFor("To use Answer & Save you must opt in");
                Assert.Contains("[Google Settings]", screen);
                Assert.Contains("/ MainPage", screen);
                Assert.DoesNotContain("TermsConditionsPollfishPage", phone.Output);
            }
        }

        [Fact]
        public void With_no_survey_the_page_says_none_is_available()
        {
            using (var phone = StartOnMainPage("POLLFISH_SURVEY_PRICE", "0"))
            {
                phone.Send("tap \"Answer & Save\"");
                phone.Send("tap Accept");
                string screen = phone.WaitFor("button takeSurveyButton \"No Surveys available\"");
                Assert.DoesNotContain("button takeSurveyButton \"Take Survey\"", screen);
            }
        }
    }
}
