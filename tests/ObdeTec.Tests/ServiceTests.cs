/*
 * Checks the requests the Service client sends and how it reads replies, against a LocalListener
 * that records each request's headers and path and answers with the Status and Body a test sets.
 * The constructor reinitializes the Service singleton for a fixed phone at the listener's URL.
 * Dispose destroys that singleton before closing the listener, so no test inherits another's
 * connection.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using BririNix;
using pelsarel;
using Xunit;

namespace ObdeTec.Tests
{
    public class ServiceTests : IDisposable
    {
        const long Phone = 5551230000;
        readonly LocalListener listener = new LocalListener();

        public ServiceTests()
        {
            Service.Destroy();
            Service.Instance.Initialize(Phone, "1.0", listener.Url, "app-key", "secret");
        }

        public void Dispose()
        {
            Service.Destroy();
            listener.Dispose();
        }

        static string Basic(string user, string password)
        {
            // Builds an HTTP Basic header value, the base64 of "user:password" in UTF-8, to
            // compare with what the client sent.
            return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
        }

        [Fact]
        public async Task OldApiSendsThePhoneAndItsBasicCredentials()
        {
            listener.Body = "{\"phoneNumber\":5551230000}";
            Assert.NotNull(await Profile.Get());

            var headers = listener.Requests.Single();
            Assert.Equal(Phone.ToString(), headers["X-PhoneNumber"]);
            // Older /api calls send the phone number header plus Basic credentials built from the
            // phone, with a password value the test pins exactly.
            Assert.Equal(Basic("5551230000", "5551230013"), headers["Authorization"]);
            Assert.Equal("secret", headers["X-AppSecretCode"]);
            Assert.Equal("app-key", headers["X-ZUMO-APPLICATION"]);
            Assert.NotNull(headers["X-Local-Client-TS"]);
        }

        [Fact]
        public async Task V1ApiSendsTheUsersCredentialsAndNoPhone()
        {
            // Calls that take a user id and encrypted value authenticate with those two and send
            // no phone header.
            Assert.True(await new CustomerDetails().Save("42", "42", "enc"));

            var headers = listener.Requests.Single();
            Assert.Null(headers["X-PhoneNumber"]);
            Assert.Equal(Basic("42", "enc"), headers["Authorization"]);
        }

        [Fact]
        public async Task FailedResponsesBecomeExceptionsByStatus()
        {
            listener.Status = 503;
            // A 5xx status maps to ServerErrorException. Other failures become
            // GenericServiceCallException carrying the status code.
            await Assert.ThrowsAsync<ServerErrorException>(() => Service.Instance.CallCustomApiAsyncGet<Profile>("/api/profile"));

            listener.Status = 404;
            var e = await Assert.ThrowsAsync<GenericServiceCallException>(() => Service.Instance.CallCustomApiAsyncGet<Profile>("/api/profile"));
            Assert.Equal(HttpStatusCode.NotFound, e.StatusCode);
        }

        [Fact]
        public async Task RulesWithoutItemsGiveNull()
        {
            // Without a Body set, and again with an empty object, Rules.Get returns null rather
            // than throwing.
            Assert.Null(await Rules.Get());
            listener.Body = "{}";
            Assert.Null(await Rules.Get());
        }

        [Fact]
        public async Task CoordinatesAreSentWithAPointOnACommaCulture()
        {
            // Under this culture 47.6 would format as "47,6". The query must still show a point,
            // so the coordinates are written independently of the current culture.
            var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ",";
            CultureInfo.CurrentCulture = culture;
            await Messages.Get("42", "enc", 47.6, -122.3, Messages.CategoryAffiliateOffers);

            Assert.Contains("?lat=47.6&lng=-122.3&", listener.Paths.Single());
        }

        [Fact]
        public async Task EnrollErrorCodesBecomeTheirExceptions()
        {
            listener.Status = 400;
            // The error code is matched on the raw body. An unquoted code maps to its exception,
            // while the same code as a JSON string does not match and falls back to
            // GenericServiceCallException.
            listener.Body = "offer_is_not_live";
            await Assert.ThrowsAsync<OfferIsNotLiveException>(() => Messages.EnrollInAnOffer<object>("42", "enc", "7", "tok"));

            listener.Body = "\"offer_is_not_live\"";
            await Assert.ThrowsAsync<GenericServiceCallException>(() => Messages.EnrollInAnOffer<object>("42", "enc", "7", "tok"));
        }
    }
}
