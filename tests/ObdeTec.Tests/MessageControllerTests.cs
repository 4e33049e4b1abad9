/*
 * Runs MessageController against a server and checks what it stores in ShopAndSaveDatabase. Each
 * test gets its own ServerFixture. Connect sets OBDETEC_SERVICE_URL, destroys the cached Service
 * and calls AzureHelper.Setup again, so calls go to the new URL. RegisterWithCard creates the
 * customer profile and posts a card number to the server's registration form. It then fetches
 * cards and card-linked offers and returns the token of the one stored card. Dispose clears the
 * variable and the service so no test inherits another's server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using BririNix;
using ObdeTec;
using ObdeTec.ShopAndSave;
using pelsarel;
using Xunit;

namespace ObdeTec.Tests
{
    public class MessageControllerTests : IDisposable
    {
        /// <summary>
        /// A field initializer, so every test instance starts its own server and state registered
        /// by one test is gone for the next.
        /// </summary>
        readonly ServerFixture server = new ServerFixture();
        readonly ShopAndSaveDatabase db;

        public MessageControllerTests()
        {
            TestPhone.NewNumber();
            db = ShopAndSaveDatabase.Instance();
            Connect(server.Url);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("OBDETEC_SERVICE_URL", null);
            Service.Destroy();
            server.Dispose();
        }

        static void Connect(string url)
        {
            Environment.SetEnvironmentVariable("OBDETEC_SERVICE_URL", url);
            // The service is destroyed first, so Setup builds it again with the URL just set.
            Service.Destroy();
            AzureHelper.Setup("Android");
        }

        /// <summary>
        /// Registers the user, adds a card through the card registration page the app opens, and
        /// fetches the cards and card-linked offers as the offer list does.
        /// </summary>
        async Task<string> RegisterWithCard(string number)
        {
            Assert.True(await MessageController.Instance().CreateCustomerProfile());
            using (var client = new HttpClient())
            {
                var form = new Dictionary<string, string> { ["uid"] = db.GetSettings().UserUuid, ["number"] = number };
                // The response is not checked here; the fetch below and the Assert.Single on cards
                // catch a failed registration.
                await client.PostAsync(server.Url + "/cardlinked/register", new FormUrlEncodedContent(form));
            }
            // The categories are combined with |, so one call asks for both cards and offers.
            await MessageController.Instance().GetMessages(Messages.CategoryCards | Messages.CategoryCardLinkedOffers, null, 0, 0, null, null, null, null);
            return Assert.Single(db.GetCards()).Token;
        }

        [Fact]
        public async Task RegisteredUserHasEachMessageTypeStored()
        {
            string token = await RegisterWithCard("4111111111111111");
            Assert.Equal("visa", db.GetCard(token).CardType);
            Assert.Equal(new[] { "clo-coffee", "clo-grocer", "clo-travel" }, db.GetCardLinkedOffers(null).Select(o => o.Id));

            await MessageController.Instance().GetMessages(Messages.CategoryAllNoAffiliateOffers);
            Assert.Equal(server.Url + "/cardlinked/register", db.GetSettings().CardLinkedRedirectUrl);
            Assert.NotNull(db.GetSettings().UserId);
            Assert.Equal(3, db.GetAffiliateCategories().Count);
            Assert.Equal("New York", db.GetAffiliateDivision("new-york").Name);

            var received = new List<AffiliateOffer>();
            Action<List<AffiliateOffer>> observer = offers => received.AddRange(offers);
            db.AffiliateOffersReceivedObservers += observer;
            // Affiliate offers arrive through the observer event; it is removed right away so it
            // does not collect offers from later fetches.
            await MessageController.Instance().GetMessages(Messages.CategoryAffiliateOffers, null, 0, 20, 40.7128, -74.006, null, null);
            db.AffiliateOffersReceivedObservers -= observer;
            Assert.NotEmpty(received);
            // Indexes must run 0, 1, 2 and on in the order received, with no gaps.
            Assert.Equal(Enumerable.Range(0, received.Count), received.Select(o => o.Index));
        }

        [Fact]
        public async Task SavingsAreFiledUnderTheListTheyCameIn()
        {
            using (var listener = new LocalListener())
            {
                // Points the service at the listener, which answers every request with the body
                // set below.
                Connect(listener.Url);
                // The card-linked entry says category cardlinkedoffer but must be filed under
                // cardLinkedOffers, the list it arrived in; the affiliate entry has no category.
                listener.Body = "{\"messages\":[{\"type\":\"savings\",\"content\":{"
                    + "\"cardLinkedOffers\":[{\"saveCycleFrom\":\"2026-03-01T00:00:00Z\",\"saveCycleTo\":\"2026-04-01T00:00:00Z\",\"totalSavedCents\":300,\"category\":\"cardlinkedoffer\"}],"
                    + "\"affiliateOffers\":[{\"saveCycleFrom\":\"2026-03-01T00:00:00Z\",\"saveCycleTo\":\"2026-04-01T00:00:00Z\",\"totalSavedCents\":40}]}}]}";
                await MessageController.Instance().GetMessages(Messages.CategorySavings);
            }
            long end = new DateTime(2026, 4, 1, 0, 0, 0, DateTimeKind.Utc).ToFileTimeUtc();
            Assert.Equal(300, db.GetCurrentBillCycleSavings(end, "cardLinkedOffers"));
            Assert.Equal(40, db.GetCurrentBillCycleSavings(end, "affiliateOffers"));
        }

        [Fact]
        public async Task TheSameFetchCantRunTwiceAtOnce()
        {
            Assert.True(await MessageController.Instance().CreateCustomerProfile());
            // Not awaited yet, so the identical second call overlaps it and must throw; once the
            // first finishes, the same fetch runs again without error.
            Task first = MessageController.Instance().GetMessages(Messages.CategorySettings);
            await Assert.ThrowsAsync<RequestAlreadyRunningException>(() => MessageController.Instance().GetMessages(Messages.CategorySettings));
            await first;
            await MessageController.Instance().GetMessages(Messages.CategorySettings);
        }

        [Fact]
        public async Task EnrollingAndDeletingKeepTheLocalCardsInStep()
        {
            string token = await RegisterWithCard("4111111111111111");

            // Enrolling moves clo-coffee from the available list to the pending list; clo-travel
            // is expected to be refused for this card.
            Assert.Equal("pending", (await MessageController.Instance().EnrollInOffer(token, "clo-coffee")).Status);
            Assert.Equal("clo-coffee", Assert.Single(db.GetCardLinkedOffersPending()).Id);
            Assert.DoesNotContain(db.GetCardLinkedOffers(null), o => o.Id == "clo-coffee");
            await Assert.ThrowsAsync<CreditCardNotCompatibleException>(() => MessageController.Instance().EnrollInOffer(token, "clo-travel"));

            await Assert.ThrowsAsync<GenericServiceCallException>(() => MessageController.Instance().DeleteCard("no-such-card"));
            // Deleting the card empties the local cards and moves its pending offer to the
            // cancelled list.
            Assert.True(await MessageController.Instance().DeleteCard(token));
            Assert.Empty(db.GetCards());
            Assert.Equal("clo-coffee", Assert.Single(db.GetCardLinkedOffersCancelled()).Id);
        }

        [Fact]
        public async Task OffersNearOrPastTheirEndAreNotOffered()
        {
            string token = await RegisterWithCard("4111111111111111");
            db.AddCardLinkedOffer(new CardLinkedOffer { Id = "clo-cinema", CardTypes = "visa", ExpiryDate = DateTime.UtcNow.AddDays(1) });
            // The offer ending in 30 minutes is left out of the list, while the one ending in a
            // day is shown.
            db.AddCardLinkedOffer(new CardLinkedOffer { Id = "soon", CardTypes = "visa", ExpiryDate = DateTime.UtcNow.AddMinutes(30) });
            Assert.Contains(db.GetCardLinkedOffers(null), o => o.Id == "clo-cinema");
            Assert.DoesNotContain(db.GetCardLinkedOffers(null), o => o.Id == "soon");

            // clo-cinema exists only in the local database; enrolling is expected to fail as
            // expired, and the offer then leaves the list.
            await Assert.ThrowsAsync<OfferHasExpiredException>(() => MessageController.Instance().EnrollInOffer(token, "clo-cinema"));
            Assert.DoesNotContain(db.GetCardLinkedOffers(null), o => o.Id == "clo-cinema");
        }
    }
}
