// Jobs: savings history and its breakdowns, the About page's rows and its debug page, the web
// pages; each run as a user on a new phone through the phone stand-in.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using ObdeTec.Server;
using Xunit;

namespace ObdeTec.Tests
{
    /// <summary>
    /// One ServerFixture is shared by all these tests. Each test uses its own phone number, which
    /// keeps each test's user apart in the shared store.
    /// </summary>
    public class SavingsAboutJobTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;

        public SavingsAboutJobTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void The_savings_link_lists_the_period_and_opens_its_breakdown_and_shop_savings()
        {
            // The savings deep link opens SavingsPage right after onboarding, and a new user's
            // total starts at $0.00.
            using (var phone = new HostDriver(server.Url, "jalvaria://deeplink.example/savings", "5551300001"))
            {
                phone.Onboard();
                string screen = phone.WaitFor("/ SavingsPage", 240);
                Assert.Contains("label totalLabel \"$0.00\"", screen);

                // The networks report a card-linked redemption and a Groupon purchase for the user
                // that this phone registered; the app fetches them when it is launched again.
                User user = null;
                // Polls up to 600 times, 100 ms apart (about a minute), for the store to hold the
                // user this phone registered. Every read and write of the store here is taken
                // under its lock.
                for (int i = 0; i < 600 && user == null; i++, Thread.Sleep(100))
                    lock (server.Store)
                        user = server.Store.State.Users.Values.FirstOrDefault(u => u.Phone == 5551300001);
                lock (server.Store)
                {
                    // The redemption is worth 150 cents and the purchase saves 75 cents; both are
                    // dated now so they fall in the current period.
                    user.Enrollments.Add(new JsonObject { ["offerId"] = "clo-coffee", ["status"] = "redeemed", ["redeemedDate"] = DateTime.UtcNow, ["discountAmountOnRedemption"] = 150, ["changed"] = DateTime.UtcNow });
                    user.AffiliatePurchases.Add(new JsonObject { ["purchaseDate"] = DateTime.UtcNow, ["savedCents"] = 75 });
                }
                // The app only picks up the new records on a fresh launch. The expectSavingsCents
                // label appearing is waited on before navigating.
                phone.Restart();
                phone.WaitFor("label expectSavingsCents \"25\"", 120);
                phone.Send("tap action_bar_button_settings.png");
                phone.Send("tap \"Savings History\"");
                screen = phone.WaitFor("/ SavingsPage", 120);
                // $2.25 is the 150-cent redemption plus the 75-cent purchase.
                Assert.Contains("label totalLabel \"$2.25\"", screen);
                // The current period's row is tappable and labelled as in progress, which is what
                // opens the breakdown.
                Assert.Contains("\\nin progress\" (tap)", screen);
                phone.Send("tap \"in progress\"");
                screen = phone.WaitFor("/ SavingsBreakdownPage", 120);
                Assert.Contains("label \"Answer & Save\"", screen);
                phone.Send("tap \"Shop & Save\"");
                screen = phone.WaitFor("/ ShopAndSaveSavingsPage", 120);
                // Each source's amount is the row right under its name, so name and amount are
                // matched across the newline.
                Assert.Contains("label \"Card Linked Offers\"\n  label \"$1.50\"", screen);
                Assert.Contains("label \"Groupon\"\n  label \"$0.75\"", screen);
            }
        }

        [Fact]
        public void About_opens_the_faq_page_and_ten_taps_on_the_version_open_the_debug_page_that_adds_ten_swipes()
        {
            // With no deep link the app opens on its usual start page.
            using (var phone = new HostDriver(server.Url, null, "5551300002"))
            {
                phone.Onboard();
                phone.Send("tap action_bar_button_settings.png");
                phone.Send("tap FAQs");
                string screen = phone.WaitFor("/ WebViewPage \"FAQs\"", 240);
                Assert.Contains("web browser \"http://m.northwindwireless.example/apps/obdetec/faqs.html\"", screen);
                phone.Send("back");
                // Ten taps on the version row open the hidden DebugPage, which starts the swipe
                // counter at 0.
                for (int i = 0; i < 10; i++)
                    phone.Send("tap \"App Version\"");
                Assert.Contains("label label \"Swipes=0\"", phone.WaitFor("/ DebugPage", 120));
                // Each tap of this button adds 10 to the swipe counter, here taking it from 0 to
                // 10.
                phone.Send("tap \"Add 10 swipes\"");
                phone.WaitFor("label label \"Swipes=10\"", 120);
            }
        }

        [Fact]
        public void With_no_network_the_web_page_shows_its_title_and_the_error_text()
        {
            // The old value is kept and restored in finally, so later tests get their network back
            // even when this one fails.
            string network = Environment.GetEnvironmentVariable("ANDROID_NETWORK");
            // The variable is set before the driver starts, so the phone comes up with no network.
            Environment.SetEnvironmentVariable("ANDROID_NETWORK", "none");
            try
            {
                using (var phone = new HostDriver(server.Url, null, "5551300003"))
                {
                    phone.Send("tap termsConditions");
                    string screen = phone.WaitFor("/ WebViewPage \"Terms & Conditions\"", 180);
                    Assert.Contains("label errorLabel \"Unable to load page. Please check your connection and try again.\"", screen);
                    // With no network the page shows only the error label and never adds a browser
                    // view.
                    Assert.DoesNotContain("web browser", screen);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("ANDROID_NETWORK", network);
            }
        }
    }
}
