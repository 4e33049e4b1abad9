using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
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
        readonly LocalListener listener = new LocalListener();
        readonly ShopAndSaveDatabase db;

        public MessageControllerTests()
        {
            FormsTestPlatform.Init();
            db = ShopAndSaveDatabase.Instance();
            App.PhoneNumber = 5551230000;
            Environment.SetEnvironmentVariable("OBDETEC_SERVICE_URL", listener.Url);
            Service.Destroy();
            AzureHelper.Setup("Android");
            MessageController.Instance().Init(new FormsTestPlatform());
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("OBDETEC_SERVICE_URL", null);
            Service.Destroy();
            listener.Dispose();
        }

        static string Basic(string user, string password)
        {
            return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
        }

        [Fact]
        public async Task RegisteredUserHasEachMessageTypeStored()
        {
            listener.Body = "{\"user_id\":\"42\",\"userUuid\":\"uuid-42\"}";
            Assert.True(await MessageController.Instance().CreateCustomerProfile());
            Assert.Equal("uuid-42", db.GetSettings().UserUuid);

            listener.Body = "{\"messages\":["
                + "{\"type\":\"settings\",\"content\":{\"cardLinkedUrl\":\"http://127.0.0.1/cl\",\"affiliateOffersPercentage\":7}},"
                + "{\"type\":\"cards\",\"content\":{\"cards\":[{\"token\":\"t1\",\"last4Digits\":\"x\",\"cardType\":\"visa\"}]}},"
                + "{\"type\":\"cardlinkedoffer\",\"content\":{\"id\":\"o1\",\"title\":\"Coffee\",\"expiryDate\":\"2030-01-01T00:00:00Z\",\"rewardCents\":200,\"cardTypes\":[\"visa\"],\"cards\":[{\"token\":\"t1\",\"status\":\"pending\"}]}},"
                + "{\"type\":\"savings\",\"content\":{\"cardLinkedOffers\":[{\"saveCycleFrom\":\"2026-03-01T00:00:00Z\",\"saveCycleTo\":\"2026-04-01T00:00:00Z\",\"totalSavedCents\":300,\"category\":\"cardlinkedoffer\"}],\"affiliateOffers\":[]}},"
                + "{\"type\":\"affiliatecategories\",\"content\":{\"category\":\"food\",\"subcategories\":[\"pizza\",\"sushi\"]}},"
                + "{\"type\":\"affiliatedivisions\",\"content\":{\"id\":\"d1\",\"name\":\"Springfield\",\"lat\":1.5,\"lng\":2.5}},"
                + "{\"type\":\"affiliateoffer\",\"content\":{\"id\":\"a1\",\"title\":\"Pizza\",\"rewardCents\":100,\"index\":0}}"
                + "],\"timestamp\":\"2026-03-15T00:00:00Z\"}";
            var received = new List<AffiliateOffer>();
            Action<List<AffiliateOffer>> observer = offers => received.AddRange(offers);
            db.AffiliateOffersReceivedObservers += observer;
            await MessageController.Instance().GetMessages(Messages.CategoryAll);
            db.AffiliateOffersReceivedObservers -= observer;

            Assert.Equal(Basic("42", Convert.ToBase64String(Encoding.UTF8.GetBytes("5551230000"))), listener.Requests.Last()["Authorization"]);
            var settings = db.GetSettings();
            Assert.Equal("http://127.0.0.1/cl", settings.CardLinkedUrl);
            Assert.Equal("42", settings.UserId);
            Assert.Equal("t1", Assert.Single(db.GetCards()).Token);
            Assert.Equal("o1", Assert.Single(db.GetCardLinkedOffersPending()).Id);
            Assert.Equal(300, db.GetCurrentBillCycleSavings(new DateTime(2026, 4, 1, 0, 0, 0, DateTimeKind.Utc).ToFileTimeUtc(), "cardLinkedOffers"));
            Assert.Equal(new[] { "pizza", "sushi" }, Assert.Single(db.GetAffiliateCategories()).GetListOfSubCategories());
            Assert.Equal("Springfield", db.GetAffiliateDivision("d1").Name);
            Assert.Equal("a1", Assert.Single(received).Id);
        }

        [Fact]
        public async Task TheSameFetchCantRunTwiceAtOnce()
        {
            listener.Body = "{\"messages\":[]}";
            Task first = MessageController.Instance().GetMessages(Messages.CategorySettings);
            await Assert.ThrowsAsync<RequestAlreadyRunningException>(() => MessageController.Instance().GetMessages(Messages.CategorySettings));
            await first;
            await MessageController.Instance().GetMessages(Messages.CategorySettings);
        }

        [Fact]
        public async Task EnrollingAndDeletingKeepTheLocalCardsInStep()
        {
            listener.Body = "{\"token\":\"t1\",\"status\":\"pending\"}";
            await MessageController.Instance().EnrollInOffer("t1", "o1");
            listener.Body = "{\"token\":\"t1\",\"status\":\"activated\"}";
            await MessageController.Instance().EnrollInOffer("t1", "o1");
            var join = Assert.Single(db.GetJoinCardLinkedOfferCards());
            Assert.Equal("o1", join.CardLinkedOfferId);
            Assert.Equal("activated", join.Status);

            db.AddCard(new Card { Token = "t1" });
            listener.Status = 400;
            await Assert.ThrowsAsync<GenericServiceCallException>(() => MessageController.Instance().DeleteCard("t1"));
            Assert.NotNull(db.GetCard("t1"));
            listener.Status = 200;
            Assert.True(await MessageController.Instance().DeleteCard("t1"));
            Assert.Null(db.GetCard("t1"));
        }

        [Fact]
        public async Task OffersNearOrPastTheirEndAreNotOffered()
        {
            db.AddCardLinkedOffer(new CardLinkedOffer { Id = "o1", CardTypes = "visa", ExpiryDate = DateTime.UtcNow.AddHours(2) });
            db.AddCardLinkedOffer(new CardLinkedOffer { Id = "o2", CardTypes = "visa", ExpiryDate = DateTime.UtcNow.AddMinutes(30) });
            Assert.Equal("o1", Assert.Single(db.GetCardLinkedOffers(null)).Id);

            listener.Status = 400;
            listener.Body = "offer_is_expired";
            await Assert.ThrowsAsync<OfferHasExpiredException>(() => MessageController.Instance().EnrollInOffer("t1", "o1"));
            Assert.Empty(db.GetCardLinkedOffers(null));
        }
    }
}
