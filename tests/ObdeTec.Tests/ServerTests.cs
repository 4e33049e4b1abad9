// The calls that the app makes through 004_BririNix, run against the stand-in for the app's
// backend (stubs/Server), with the error paths the client maps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using BririNix;
using Newtonsoft.Json.Linq;
using pelsarel;
using Xunit;

namespace ObdeTec.Tests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own ServerFixture and data saved
    /// by one test cannot show up in another. Dispose tears down both the Service singleton and the
    /// server.
    /// </summary>
    public class ServerTests : IDisposable
    {
        const long Phone = 5551230000;
        readonly ServerFixture server = new ServerFixture();

        public ServerTests()
        {
            // Every test starts connected as Phone, with the fixture's valid key and secret.
            Connect(Phone);
        }

        public void Dispose()
        {
            Service.Destroy();
            server.Dispose();
        }

        void Connect(long phone, string appKey = ServerFixture.AppKey, string secret = ServerFixture.Secret)
        {
            // Destroying first means Initialize works on a fresh Service and not on one set up by
            // an earlier Connect in the same test.
            Service.Destroy();
            Service.Instance.Initialize(phone, "Android 1.0", server.Url, appKey, secret);
        }

        static List<JObject> Contents(Messages.MessagesReply reply, string type)
        {
            // Each matching message's Content is cast to JObject, so a message of that type with
            // other JSON content would throw.
            return reply.Messages.Where(m => m.Type == type).Select(m => (JObject)m.Content).ToList();
        }

        /// <summary>Registers a card for the user through the card registration page the app opens.</summary>
        async Task<string> AddCard(string userUuid, string number)
        {
            // Redirects are not followed, so the redirect response and its Location header can be
            // read. The card token is the text after "id=" up to any "#", so "...?id=abc#x" gives
            // "abc".
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["uid"] = userUuid, ["number"] = number });
                var response = await client.PostAsync(server.Url + "/cardlinked/register", form);
                Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
                string location = response.Headers.Location.ToString();
                return location.Substring(location.IndexOf("id=") + 3).Split('#')[0];
            }
        }

        [Fact]
        public async Task StartUpCallsGiveRulesTimeAndAPin()
        {
            // Rules, server time and a PIN are the calls made at start-up. The time must be within
            // a minute of this machine's clock, and the PIN is exactly four digits.
            Rules rules = await Rules.Get();
            Assert.NotEqual(0, rules.TCVersion);
            Assert.True(rules.SwipeGoal > 0);

            ServerTime time = await ServerTime.Get();
            Assert.InRange(time.ServerUtcTime.ToUniversalTime(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));

            Assert.Matches("^[0-9]{4}$", await RandomPin.GetPin());
        }

        [Fact]
        public async Task ANewPhoneGetsAProfileThatPatchesMerge()
        {
            // A phone the server has not seen gets a profile with terms version 0, a start date
            // within the last minute and an earnings end date in the future.
            Profile profile = await Profile.Get();
            Assert.Equal(Phone, profile.PhoneNumber);
            Assert.Equal(0, profile.TCAccepedVersion);
            Assert.InRange(DateTime.FromFileTimeUtc(profile.StartDate), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);
            Assert.True(DateTime.FromFileTimeUtc(profile.ServerEarningsEndDate) > DateTime.UtcNow);

            profile.TCAccepedVersion = 1;
            profile.EarningsEndDate = profile.ServerEarningsEndDate;
            // The saved changes merge into the stored profile, so StartDate keeps its value and
            // EarningsEndDate reads back as the server's end date copied into it.
            Assert.True(await profile.Save());

            Profile again = await Profile.Get();
            Assert.Equal(1, again.TCAccepedVersion);
            Assert.Equal(profile.StartDate, again.StartDate);
            Assert.Equal(profile.ServerEarningsEndDate, again.EarningsEndDate);
        }

        [Fact]
        public async Task AmountsLimitsAndImpressionsAreKeptPerPhone()
        {
            long end = DateTime.UtcNow.AddDays(20).ToFileTimeUtc();
            // The amount is fetched for an earnings end date 20 days out, and the stored amount
            // comes back carrying that same end date.
            Amount amount = await Amount.Get(end);
            Assert.Equal(0, amount.SwipeCount);
            amount.SwipeCount = 12;
            amount.SwipeAmount = 40;
            Assert.True(await amount.Save());

            Limit limit = await Limit.Get();
            limit.SwipesPerSwipeMinutesCounter = 3;
            Assert.True(await limit.Save());

            var impression = new ImpressionHistory { Date = end, ImpressionCount = 7 };
            Assert.True(await impression.Save());

            // Single() fails unless exactly one amount and one impression record were stored for
            // this phone.
            Amount stored = (await Amount.GetAll()).Single();
            Assert.Equal(end, stored.EarningsEndDate);
            Assert.Equal(40, stored.SwipeAmount);
            Assert.Equal(3, (await Limit.Get()).SwipesPerSwipeMinutesCounter);
            Assert.Equal(7, (await ImpressionHistory.GetAll()).Single().ImpressionCount);

            // Under Phone + 1 the amount list is empty, showing the data is kept per phone.
            Connect(Phone + 1);
            Assert.Empty(await Amount.GetAll());
        }

        [Fact]
        public async Task WrongHeadersOrCredentialsAreRefused()
        {
            // A wrong app key makes the raw call fail with 401. A wrong secret instead makes
            // Profile.Get return null rather than throw.
            Connect(Phone, "wrong-key");
            var e = await Assert.ThrowsAsync<GenericServiceCallException>(() => Service.Instance.CallCustomApiAsyncGet<Profile>("/api/profile"));
            Assert.Equal(HttpStatusCode.Unauthorized, e.StatusCode);

            Connect(Phone, ServerFixture.AppKey, "wrong-secret");
            Assert.Null(await Profile.Get());

            Connect(Phone);
            var created = await Messages.RegisterNewProfile("ZW5jcnlwdGVk");
            // The messages API checks the encrypted value against the one given at registration,
            // and a different value for the same user is refused with 401.
            e = await Assert.ThrowsAsync<GenericServiceCallException>(() => Messages.Get(created.UserId, "d3Jvbmc=", Messages.CategorySettings));
            Assert.Equal(HttpStatusCode.Unauthorized, e.StatusCode);
        }

        [Fact]
        public async Task ANumberMigrationMovesTheOldNumbersData()
        {
            const long newPhone = Phone + 1;
            Profile old = await Profile.Get();
            old.TCAccepedVersion = 1;
            await old.Save();

            Connect(newPhone);
            // No migration exists for the new number until one is saved. It starts pending, and
            // MigrateNumber moves it to complete.
            Assert.Null(await NumberMigrate.Get(newPhone));
            Assert.True(await new NumberMigrate { Id = "m1", FromPhoneNumber = Phone, ToPhoneNumber = newPhone }.Save());

            NumberMigrate pending = await NumberMigrate.Get(newPhone);
            Assert.Equal(NumberMigrate.STATE_PENDING, pending.State);
            NumberMigrate done = await NumberMigrate.MigrateNumber(pending.Id);
            Assert.Equal(NumberMigrate.STATE_COMPLETE, done.State);

            // Under the new number the profile carries the old number's accepted terms and start
            // date. A completed migration is no longer returned by Get.
            Profile moved = await Profile.Get();
            Assert.Equal(newPhone, moved.PhoneNumber);
            Assert.Equal(1, moved.TCAccepedVersion);
            Assert.Equal(old.StartDate, moved.StartDate);
            Assert.Null(await NumberMigrate.Get(newPhone));
        }

        [Fact]
        public async Task RegisteringTheSameNumberGivesTheSameIds()
        {
            var first = await Messages.RegisterNewProfile("ZW5jcnlwdGVk");
            var again = await Messages.RegisterNewProfile("ZW5jcnlwdGVk");
            var other = await Messages.RegisterNewProfile("b3RoZXI=");
            // Registration is keyed by the encrypted value: the same value gives the same UserId
            // and UserUUID, and a different value gives a new user.
            Assert.Equal(first.UserId, again.UserId);
            Assert.Equal(first.UserUUID, again.UserUUID);
            Assert.NotEqual(first.UserId, other.UserId);

            // An empty or non-base64 value is rejected with PhoneNumberNotFoundException.
            await Assert.ThrowsAsync<PhoneNumberNotFoundException>(() => Messages.RegisterNewProfile(""));
            await Assert.ThrowsAsync<PhoneNumberNotFoundException>(() => Messages.RegisterNewProfile("not base64!"));
        }

        [Fact]
        public async Task MessagesHoldTheAskedCategoriesFilteredPagedAndSince()
        {
            const string enc = "ZW5jcnlwdGVk";
            var user = await Messages.RegisterNewProfile(enc);

            var reply = await Messages.Get(user.UserId, enc, Messages.CategorySettings);
            JObject settings = Contents(reply, "settings").Single();
            // Asking only for settings returns exactly one message. Its card-linked redirect URL
            // points back at this server.
            Assert.Single(reply.Messages);
            Assert.Equal(user.UserUUID, (string)settings["UserUuid"]);
            Assert.StartsWith(server.Url, (string)settings["cardLinkedRedirectUrl"]);

            // New York has three live offers: skip one, take two.
            var offers = Contents(await Messages.Get(user.UserId, enc, 40.71, -74.0, Messages.CategoryAffiliateOffers, null, 1, 2), "affiliateoffer");
            // Offers carry their index in the full list, so skipping 1 and taking 2 yields indices
            // 1 and 2.
            Assert.Equal(new[] { 1, 2 }, offers.Select(o => (int)o["index"]));
            Assert.All(offers, o => Assert.Equal("new-york", (string)o["division"]));

            // Category and subcategory narrow the offers at these coordinates to one. Skip and
            // take of 0 still return that match, so a take of 0 does not cap the list.
            offers = Contents(await Messages.Get(user.UserId, enc, 47.6, -122.3, Messages.CategoryAffiliateOffers, null, 0, 0, "Food and Drink", "Bars"), "affiliateoffer");
            Assert.Equal("sea-brew", (string)offers.Single()["id"]);

            // A since time one second after the first reply's timestamp returns no messages.
            Assert.Empty((await Messages.Get(user.UserId, enc, Messages.CategoryAllNoAffiliateOffers, reply.Timestamp.Value.AddSeconds(1))).Messages);
            // An unknown user id throws UserNotFoundException instead of returning an empty reply.
            await Assert.ThrowsAsync<UserNotFoundException>(() => Messages.Get("999", enc, Messages.CategorySettings));
        }

        [Fact]
        public async Task CardsEnrollInOffersAndAreDeleted()
        {
            const string enc = "ZW5jcnlwdGVk";
            var user = await Messages.RegisterNewProfile(enc);
            string visa = await AddCard(user.UserUUID, "4111 1111 1111 1111");

            // Cards arrive as one "cards" message that holds the array of the user's cards.
            JObject card = (JObject)Contents(await Messages.Get(user.UserId, enc, Messages.CategoryCards), "cards").Single()["cards"].Single();
            Assert.Equal(visa, (string)card["token"]);
            Assert.Equal("visa", (string)card["cardType"]);

            // Enrolling returns the enrollment in pending state, and the offer then lists the
            // enrolled card.
            JObject enrolled = await Messages.EnrollInAnOffer<JObject>(user.UserId, enc, "clo-coffee", visa);
            Assert.Equal("pending", (string)enrolled["status"]);
            JObject offer = Contents(await Messages.Get(user.UserId, enc, Messages.CategoryCardLinkedOffers), "cardlinkedoffer").Single(o => (string)o["id"] == "clo-coffee");
            Assert.Equal(visa, (string)offer["cards"].Single()["token"]);

            // Each refusal the server sends maps to its own exception: an incompatible card, an
            // offer not live, an expired offer, an unknown offer, an unknown card token and an
            // unknown user.
            await Assert.ThrowsAsync<CreditCardNotCompatibleException>(() => Messages.EnrollInAnOffer<JObject>(user.UserId, enc, "clo-travel", visa));
            await Assert.ThrowsAsync<OfferIsNotLiveException>(() => Messages.EnrollInAnOffer<JObject>(user.UserId, enc, "clo-books", visa));
            await Assert.ThrowsAsync<OfferHasExpiredException>(() => Messages.EnrollInAnOffer<JObject>(user.UserId, enc, "clo-cinema", visa));
            await Assert.ThrowsAsync<CampaignIdNotFoundException>(() => Messages.EnrollInAnOffer<JObject>(user.UserId, enc, "no-such-offer", visa));
            await Assert.ThrowsAsync<TokenNotFoundException>(() => Messages.EnrollInAnOffer<JObject>(user.UserId, enc, "clo-coffee", "no-such-card"));
            await Assert.ThrowsAsync<UserNotFoundException>(() => Messages.EnrollInAnOffer<JObject>("999", enc, "clo-coffee", visa));

            Assert.True(await Messages.Delete(user.UserId, enc, visa));
            Assert.Empty(Contents(await Messages.Get(user.UserId, enc, Messages.CategoryCards), "cards").Single()["cards"]);
            // Deleting an already deleted card is a 400, thrown as GenericServiceCallException
            // with that status.
            var e = await Assert.ThrowsAsync<GenericServiceCallException>(() => Messages.Delete(user.UserId, enc, visa));
            Assert.Equal(HttpStatusCode.BadRequest, e.StatusCode);
        }

        [Fact]
        public async Task CustomerDetailsPushRegistrationAndMetricsAreAccepted()
        {
            const string enc = "ZW5jcnlwdGVk";
            var user = await Messages.RegisterNewProfile(enc);

            var details = new CustomerDetails { DateOfBirth = "31/01/1980", Gender = 1, ZipCode = "98101", AppVersion = "1.0" };
            // Save returns a bool rather than throwing. The server takes a day/month/year birth
            // date and refuses year-month-day.
            Assert.True(await details.Save(user.UserId, user.UserId, enc));
            details.DateOfBirth = "1980-01-31";
            Assert.False(await details.Save(user.UserId, user.UserId, enc));

            var push = new PushNotifcationRegistration.PushRegistrationRequest { Platform = "android", ProjectNumber = "1" };
            Assert.True(await PushNotifcationRegistration.Register(user.UserId, "reg-1", push, user.UserId, enc));
            // Push registration for an unknown user gives false, not an exception.
            Assert.False(await PushNotifcationRegistration.Register("999", "reg-1", push, "999", enc));

            var metric = new Metric { UserUid = user.UserUUID };
            metric.Events.Add(new Metric.EventItem { Event = "FirstRun", Timestamp = DateTime.UtcNow });
            // Metrics go to the analytics endpoint with their own key, and a wrong key makes
            // PostAsync return false.
            Assert.True(await metric.PostAsync(server.Url + "/v1/events", ServerFixture.AnalyticsKey));
            Assert.False(await metric.PostAsync(server.Url + "/v1/events", "wrong-key"));
        }
    }
}
