// Shop & Save from the start command: the Groupon offers, on the phone stand-in against the backend
// stand-in.
using System;
using Xunit;

namespace ObdeTec.Tests
{
    /// <summary>
    /// All tests here share one ServerFixture and drive the app through HostDriver against it.
    /// </summary>
    public class ShopAndSaveJobTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;

        public ShopAndSaveJobTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void GrouponOffersFollowTheLocationAndCategoryPickedAndOpenTheirPurchasePage()
        {
            // The phone reports this position, and the finally block clears it so later tests do
            // not inherit it.
            Environment.SetEnvironmentVariable("ANDROID_LOCATION", "47.6,-122.3");
            try
            {
                using (var phone = new HostDriver(server.Url))
                {
                    phone.WaitFor("checkTerms");
                    phone.Onboard();
                    phone.Send("tap \"Shop & Save\"");
                    phone.WaitFor("ShopAndSaveGrouponPage");
                    phone.Send("tap \"View Groupon offers\"");
                    // Until a location is chosen, the filter reads "Set Location" and the list
                    // prompts for one.
                    Assert.Contains("Set your location", phone.WaitFor("label locationFilter \"Set Location\""));

                    phone.Send("tap locationFilter");
                    phone.WaitFor("row list \"Chicago\"");
                    // Using the phone's location lists the offers around it, the pizza and kayak
                    // offers among them.
                    phone.Send("tap \"Use my location\"");
                    Assert.Contains("Kayak rental", phone.WaitFor("Two pizzas for one"));

                    phone.Send("tap offerFilter");
                    phone.WaitFor("row list \"Salons\"");
                    phone.Send("tap Massage");
                    // Picking Massage narrows the list to that category, so the pizza offer drops
                    // out.
                    string screen = phone.WaitFor("label offerFilter \"Massage\"");
                    Assert.Contains("One-hour massage", screen);
                    Assert.DoesNotContain("Two pizzas for one", screen);

                    phone.Send("tap locationFilter");
                    phone.WaitFor("row list \"Chicago\"");
                    phone.Send("tap \"New York\"");
                    // New York has nothing under Massage, which is still selected. Choosing All
                    // Offers clears the category and shows New York's offers.
                    phone.WaitFor("There are no offers available");
                    phone.Send("tap offerFilter");
                    phone.WaitFor("row list \"Salons\"");
                    phone.Send("tap \"All Offers\"");
                    phone.WaitFor("Comedy club entry");
                    phone.Send("tap \"Comedy club entry\"");
                    // Tapping an offer opens its purchase page in the web browser.
                    phone.WaitFor("web browser \"https://deals.example/deals/ny-club\"");
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("ANDROID_LOCATION", null);
            }
        }

        [Fact]
        public void TheCardFormsPageMessagesReachTheirActionWithOrWithoutData()
        {
            var browser = new WebViewEx();
            // "got" starts non-null so the second message can show that a missing "d" reaches the
            // callback as null.
            string got = "unset";
            browser.RegisterCallback("onhashchange", s => got = s);
            // Page messages are JSON with an action name "a" and optional data "d", and the
            // callback registered for "a" receives "d".
            browser.MessageReceived("{\"a\":\"onhashchange\",\"d\":\"#\"}");
            Assert.Equal("#", got);
            browser.MessageReceived("{\"a\":\"onhashchange\"}");
            Assert.Null(got);
        }

        [Fact]
        public void AFilterFromALinkThatNoCategoryListsCanBeClearedWithAllOffers()
        {
            Environment.SetEnvironmentVariable("ANDROID_LOCATION", "47.6,-122.3");
            try
            {
                // The link sets the category in its query and the subcategory in its fragment. The
                // filter shows Wineries even though no category list offers it, and All Offers
                // clears it.
                using (var phone = new HostDriver(server.Url, "jalvaria://deeplink.example/affiliateoffers?category=Food#subcategory=wineries"))
                {
                    phone.WaitFor("checkTerms");
                    phone.Onboard();
                    phone.Send("tap locationFilter");
                    phone.WaitFor("row list \"Chicago\"");
                    phone.Send("tap \"Use my location\"");
                    phone.WaitFor("label offerFilter \"Wineries\"");
                    phone.Send("tap offerFilter");
                    phone.WaitFor("row list \"Salons\"");
                    phone.Send("tap \"All Offers\"");
                    Assert.Contains("Two pizzas for one", phone.WaitFor("label offerFilter \"All Offers\""));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("ANDROID_LOCATION", null);
            }
        }
    }
}
