/*
 * Provides a process-wide singleton that sends JSON requests to a configured base URL and turns
 * failed calls into service exceptions. Callers take Service.Instance and call Initialize to store
 * the phone number, app version, URL, key and security code. Only after that do they use the
 * CallCustomApi methods, which read the stored URL and client. Each request goes through an
 * IHttpClient. When the caller supplies none, BSaverHttpClient builds a handler chain that adds
 * app headers, then authorization, then a timestamp, before the platform HttpClientHandler sends
 * the request. An optional username and password update that chain's credentials just before a
 * request.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net;
using pelsarel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BririNix
{
    /// <summary>
    /// Service. Use <see cref="Instance"/> to make calls
    /// </summary>
    /// <example>Service.Instance.CallSomething()</example>
    public sealed class Service : IService
    {
        /// <summary>
        /// Guards Initialize so that only the first call after construction or after DeInitialize
        /// takes effect; later calls return without touching any field.
        /// </summary>
        private bool _initialized = false;

        /// <summary>
        /// Holds -1 until Initialize stores the caller's number, which is then handed to the
        /// built-in client's authorization handler.
        /// </summary>
        private long _PhoneNumber = -1;
        private string _AppVersion = String.Empty;
        private string _ServiceUrl = String.Empty;
        private string _ServiceAppKey = String.Empty;
        private string _ServiceAppSecurityCode = String.Empty;

        /// <summary>
        /// Set by Initialize to either the caller's client or a new BSaverHttpClient; every API
        /// call sends through it.
        /// </summary>
        private IHttpClient client;

        /// <summary>
        /// Backing field for Instance, created on first access and cleared by Destroy.
        /// </summary>
        private static Service instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="BririNix.Service"/> class.
        /// Users access the lazy instance of this class
        /// via <see cref="BririNix.Service.Instance"/>
        /// </summary>
        public Service()
        {
        }

        /// <summary>
        /// Initialize Singleton Service with given parameters.
        /// If a custom client is supplied it is used as is,
        /// otherwise a BSaverHttpClient with its own request message handlers is created.
        /// </summary>
        /// <param name="phoneNumber">Phone number.</param>
        /// <param name="appVersion">App version.</param>
        /// <param name="applicationBaseUrl">Application base url.</param>
        /// <param name="applicationKey">Application key.</param>
        /// <param name="applicationSecurityCode">Application security code.</param>
        /// <param name="httpClient">Http client.</param>
        /// <param name="selector">Selector.</param>
        public void Initialize(long phoneNumber,
                               string appVersion,
                               string applicationBaseUrl,
                               string applicationKey,
                               string applicationSecurityCode,
                               IHttpClient httpClient = null,
                               IHttpSecurityMethodsSelector selector = null)
        {
            // An early return here means that changing the URL or credentials needs DeInitialize
            // before calling Initialize again.
            if (_initialized)
                return;
            _initialized = true;

            _PhoneNumber = phoneNumber;
            _AppVersion = appVersion;

            _ServiceUrl = applicationBaseUrl;
            _ServiceAppKey = applicationKey;
            _ServiceAppSecurityCode = applicationSecurityCode;

            // A previous built-in client is disposed with its handler chain before it is replaced.
            (client as BSaverHttpClient)?.Dispose();
            // A supplied client is used exactly as given, so the selector and the stored key and
            // code are not applied to it.
            if (httpClient != null)
                client = httpClient;
            else
                client = new BSaverHttpClient(_ServiceUrl,
                                                _ServiceAppKey,
                                                _PhoneNumber,
                                                _AppVersion,
                                                _ServiceAppSecurityCode,
                                                selector);
        }

        #region Service Operations

        /// <summary>
        /// Only clears the flag so that the next Initialize runs again; the stored values and
        /// client stay in place until then.
        /// </summary>
        public void DeInitialize()
        {
            _initialized = false;
        }

        /// <summary>
        /// Custom Api Call
        /// </summary>
        /// <param name="api">Api path relative to the service url</param>
        /// <param name="body">Body object, serialized to JSON when not null</param>
        /// <param name="method">Http method</param>
        /// <typeparam name="U">Type of returned object</typeparam>
        /// <typeparam name="T">Type of body object</typeparam>
        public async Task<U> CallCustomApiAsync<U, T>(string api, T body, HttpMethod method, string username=null, string password=null)
        {
            // The path is appended to the base URL that Initialize stored in this object.
            var message = new HttpRequestMessage(method, _ServiceUrl + api);

            // With a null body the request is sent with no content, which is how the GET wrapper
            // calls this.
            if (body != null)
            {
                var postBody = JsonConvert.SerializeObject(body);
                message.Content = new JsonContent(postBody);
            }
                

            HttpResponseMessage response = null;
            try
            {
                // Credentials change only when a password is given; with BSaverHttpClient an empty
                // username then falls back to its secret code.
                if (!String.IsNullOrEmpty(password))
                    client.UpdateAuthorization(username, password);
                response = await client.SendAsync(message);
            }
            catch (WebException e)
            {
                // A WebException means the request did not complete; its Status value is put in
                // the message.
                throw new ServerErrorException("Couldnt make a request to the service due to some network or server issue. Code: " + e.Status.ToString(), e);
            }
            catch (Exception e)
            {
                // Any other failure while sending, including one thrown by UpdateAuthorization, is
                // wrapped as UnknownError.
                throw new UnknownError(e);
            }


            if (response == null || !response.IsSuccessStatusCode)
            {
                // Status 500 to 599 becomes ServerErrorException carrying the code, for example
                // 503 gives "... (503)". Any other non-success status, such as 404, falls through
                // to GenericServiceCallException with the request and response.
                if (response != null && (int)response.StatusCode >= 500 && (int)response.StatusCode <= 599)
                    throw new ServerErrorException("Server Error. Request finished with status: " + response.StatusCode + " (" + (int)response.StatusCode + ")", response.StatusCode);

                throw new GenericServiceCallException(message, response);
            }

            var responseContent = await response.Content.ReadAsStringAsync();
            // Deserialization runs on a thread-pool task, and IsoDateTimeConverter maps ISO 8601
            // date strings onto DateTime members of U.
            return await Task.Run<U>(() => {
                return JsonConvert.DeserializeObject<U>(responseContent, new IsoDateTimeConverter());
            });
        }

        /// <summary>
        /// The GET wrapper passes a null body, so the request has no content; the object type
        /// argument only fills the body type.
        /// </summary>
        public async Task<T> CallCustomApiAsyncGet<T>(string api, string username = null, string password = null)
        {
            return await CallCustomApiAsync<T, object>(api, null, HttpMethod.Get, username, password);
        }

        /// <summary>
        /// Custom Api Call. Returns true or false
        /// </summary>
        /// <param name="api">Api path relative to the service url</param>
        /// <param name="body">Body object, serialized to JSON when not null</param>
        /// <typeparam name="T">Type of body object</typeparam>
        public async Task<bool> CallCustomApiAsyncPost<T>(string api, T body, string username = null, string password = null)
        {

            // Builds the POST the same way CallCustomApiAsync does, but the reply is never
            // deserialized.
            var message = new HttpRequestMessage(HttpMethod.Post, _ServiceUrl + api);

            if (body != null)
            {
                var postBody = JsonConvert.SerializeObject(body);
                message.Content = new JsonContent(postBody);
            }


            HttpResponseMessage response = null;
            try
            {
                if (!String.IsNullOrEmpty(password))
                    client.UpdateAuthorization(username, password);
                response = await client.SendAsync(message);
            }
            catch (WebException e)
            {
                throw new ServerErrorException("Couldnt make a request to the service due to some network or server issue. Code: " + e.Status.ToString(), e);
            }
            catch (Exception e)
            {
                throw new UnknownError(e);
            }


            // Uses the same error mapping as CallCustomApiAsync: 5xx gives ServerErrorException,
            // and other failures give GenericServiceCallException.
            if (response == null || !response.IsSuccessStatusCode)
            {
                if (response != null && (int)response.StatusCode >= 500 && (int)response.StatusCode <= 599)
                    throw new ServerErrorException("Server Error. Request finished with status: " + response.StatusCode + " (" + (int)response.StatusCode + ")", response.StatusCode);

                throw new GenericServiceCallException(message, response);
            }

            // The body is read and discarded. Any success status returns true, and failures throw
            // rather than return false.
            await response.Content.ReadAsStringAsync();

            return true;
        }

        public async Task<bool> CallCustomApiAsyncDelete(string resource, string username = null, string password = null)
        {
            HttpResponseMessage response = null;
            try
            {
                if (!String.IsNullOrEmpty(password))
                    client.UpdateAuthorization(username, password);
                // Sends a DELETE with no body to the base URL joined with resource.
                response = await client.DeleteAsync(_ServiceUrl + resource);

            }
            catch (WebException e)
            {
                throw new ServerErrorException("Couldnt make a request to the service due to some network or server issue. Code: " + e.Status.ToString(), e);
            }
            catch (Exception e)
            {
                throw new UnknownError(e);
            }

            // The body is read and discarded before the status is checked.
            await response.Content.ReadAsStringAsync();


            if (response == null || !response.IsSuccessStatusCode)
            {
                if (response != null && (int)response.StatusCode >= 500 && (int)response.StatusCode <= 599)
                    throw new ServerErrorException("Server Error. Request finished with status: " + response.StatusCode + " (" + (int)response.StatusCode + ")", response.StatusCode);

                // This path never builds a request message, so null is passed in its place.
                throw new GenericServiceCallException(null, response);
            }

            // Only 200 returns true; another success code such as 204 passes the check above yet
            // returns false.
            return response.StatusCode.Equals(HttpStatusCode.OK);
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static Service Instance
        {
            get
            {
                // Creates the instance on first access; later calls return that same object until
                // Destroy clears the field.
                if (instance == null)
                    instance = new Service();
                return instance;
            }
        }

        public static void Destroy()
        {
            // The next Instance access builds a fresh Service whose fields are back at their
            // defaults.
            instance = null;
        }

        public IHttpClient Client
        {
            // Null until the first Initialize, and afterwards whichever client Initialize chose.
            get { return client; }
        }

        /// <summary>
        /// HttpClient that owns its InnerHandler chain and disposes it with itself, because the
        /// base is given true. It also implements IHttpClient for Service.
        /// </summary>
        public class BSaverHttpClient : HttpClient, IHttpClient
        {
            /// <summary>
            /// Static, so it holds the handler created last; each client keeps its own in chain,
            /// and UpdateAuthorization acts on that chain.
            /// </summary>
            static InnerHandler innerHandler = null;

            /// <summary>
            /// This client's own outermost handler, which UpdateAuthorization walks to reach the
            /// authorization handler.
            /// </summary>
            private InnerHandler chain;
            /// <summary>
            /// Used as the username whenever UpdateAuthorization receives an empty one.
            /// </summary>
            private string secretCode;

            public BSaverHttpClient(string baseUrl,
                                  string appId,
                                  long number,
                                  string appVersion,
                                  string secretCode,
                                  IHttpSecurityMethodsSelector selector = null) : base(CreateHandler(number, appVersion, secretCode, appId, baseUrl, selector), true)
            {
                // CreateHandler stored this client's handler just before the base constructor ran.
                chain = innerHandler;
                this.secretCode = secretCode;
                // A request running past 45 seconds is cancelled by HttpClient. The resulting
                // exception is not a WebException, so Service reports it as UnknownError.
                this.Timeout = TimeSpan.FromSeconds(45);
            }

            /// <summary>
            /// Runs from the constructor's base initializer, before the instance exists, so it
            /// passes the new handler back through the static field as well as returning it.
            /// </summary>
            public static InnerHandler CreateHandler(long number,
                                                     string appVersion,
                                                     string secretCode,
                                                     string appId,
                                                     string baseUrl,
                                                     IHttpSecurityMethodsSelector selector = null)
            {
                innerHandler = new InnerHandler(number, appVersion, secretCode, appId, baseUrl, selector);
                return innerHandler;
            }

            public void UpdateAuthorization(string userName, string password)
            {
                // The cast relies on the chain built by InnerHandler, whose first inner handler is
                // always the authorization handler.
                var handler = (BririNix.RequestMessageHandlers.AuthorizationRequestMessageHandler)chain.InnerHandler;
                if (String.IsNullOrEmpty(userName))
                    userName = secretCode;
                handler.UpdateCredentials(userName, password);
            }

            // Due to .Net HttpClient architecture peculiarities,
            // use these methods to explicitly call HttpClient class methods instead of IHttpClient ones.
            Task<string> IHttpClient.GetStringAsync(string url)
            {
                return base.GetStringAsync(url);
            }
            Task<HttpResponseMessage> IHttpClient.SendAsync(HttpRequestMessage request)
            {
                // Uses HttpClient's default completion option, so the task completes only after
                // the response content has been read into memory.
                return base.SendAsync(request);
            }
            Task<HttpResponseMessage> IHttpClient.DeleteAsync(string resource)
            {
                // A relative resource would resolve against BaseAddress, which this class never
                // sets, so Service passes a full URL.
                return base.DeleteAsync(resource);
            }

            /// <summary>
            /// Outermost handler. It adds the application ID and installation headers, then passes
            /// the request to authorization, timestamp and finally HttpClientHandler in that order.
            /// </summary>
            public class InnerHandler : DelegatingHandler
            {
                string appId;
                string baseUrl;
                public InnerHandler(long number,
                                    string appVersion,
                                    string secret,
                                    string appId,
                                    string url,
                                    IHttpSecurityMethodsSelector selector = null)
                {
                    this.appId = appId;
                    this.baseUrl = url;

                    var authorizationMessageHandler = new BririNix.RequestMessageHandlers.AuthorizationRequestMessageHandler(number, appVersion, secret, selector);
                    var timestampAdditionHandler = new BririNix.RequestMessageHandlers.TimestampRequestMessageHandler();
                    HttpMessageHandler handler = new HttpClientHandler();

                    // This wiring fixes the pipeline order: this handler, then authorization, then
                    // timestamp, then the network handler. UpdateAuthorization depends on
                    // authorization coming first.
                    InnerHandler = authorizationMessageHandler;
                    authorizationMessageHandler.InnerHandler = timestampAdditionHandler;
                    timestampAdditionHandler.InnerHandler = handler;

                }

                protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
                                                                       System.Threading.CancellationToken cancellationToken)
                {
                    request.Headers.Add(BririNix.Constants.Headers.APPLICATION_ID_KEY, appId);
                    // The installation header carries the base URL stored by the constructor.
                    request.Headers.Add(BririNix.Constants.Headers.APPLICATION_INSTALLATION_KEY, baseUrl);

                    return base.SendAsync(request, cancellationToken);
                }
            }
        }
        #endregion

    }
}
