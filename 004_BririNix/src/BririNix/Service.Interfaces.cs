/*
 * Contracts for the service layer. IService is set up once with the phone number, the app version,
 * the base URL and the keys, then makes typed custom-API calls. IHttpSecurityMethodsSelector makes
 * the per-request header decisions that AuthorizationRequestMessageHandler consults. IHttpClient
 * abstracts the HTTP transport.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

using BririNix.RequestMessageHandlers;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BririNix
{
    public interface IService
    {
        /// <summary>
        /// The client and the selector are optional and default to null, leaving the implementation
        /// to supply its own.
        /// </summary>
        void Initialize(long phoneNumber, string appVersion, string applicationBaseUrl, string applicationKey, string applicationSecurityCode, IHttpClient httpClient = null, IHttpSecurityMethodsSelector selector = null);

        /// <summary>
        /// T is the request body type and U the deserialized response type. Username and password
        /// are optional per-call credentials.
        /// </summary>
        Task<U> CallCustomApiAsync<U, T>(string api, T body, HttpMethod method, string username = null, string password = null);

        Task<T> CallCustomApiAsyncGet<T>(string api, string username = null, string password = null);

        Task<bool> CallCustomApiAsyncDelete(string api, string username = null, string password = null);

        void DeInitialize();
    }

    public interface IHttpSecurityMethodsSelector
    {
        bool ShouldUseBasicAuthentication(HttpRequestMessage request);

        bool ShouldUseUpdatedBasicAuthentication(HttpRequestMessage request);

        bool ShouldUsePhoneNumber(HttpRequestMessage request);

        bool ShouldUseAppSecretCode(HttpRequestMessage request);

        /// <summary>
        /// Receives which methods were chosen for a request: basic authentication, phone number and
        /// secret.
        /// </summary>
        void ReportSelectedMethods(HttpRequestMessage request, bool basic, bool phone, bool secret);
    }

    public interface IHttpClient
    {
        Task<string> GetStringAsync(string url);

        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);

        Task<HttpResponseMessage> DeleteAsync(string resource);

        /// <summary>
        /// Lets a caller switch the transport's credentials after construction.
        /// </summary>
        void UpdateAuthorization(string userName, string password);
    }
}
