/*
 * Delegating handler that adds identity headers to each outgoing request. An
 * IHttpSecurityMethodsSelector decides for each request whether to add the phone number, the app
 * secret and an Authorization header. The default basic credentials are built once from the phone
 * number in the constructor. UpdateCredentials can later supply alternate credentials, which apply
 * only where the selector asks for them. The request then continues to the inner handler unchanged
 * apart from these headers.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Text;
using BririNix.Constants;

namespace BririNix.RequestMessageHandlers
{
    public class AuthorizationRequestMessageHandler : DelegatingHandler
    {
        private string app_secret;
        /// <summary>
        /// Derived from the phone number in the constructor and never changed afterwards.
        /// </summary>
        private string credentials;    
        /// <summary>
        /// Null until UpdateCredentials is called, and SendAsync skips it while it is null or
        /// empty.
        /// </summary>
        private string updatedCredentials;

        private IHttpSecurityMethodsSelector securityMethodsSelector;

        private long phoneNumber = -1;
        private string phoneNumberText = string.Empty;
        private string app_version = string.Empty;

        public AuthorizationRequestMessageHandler(long phoneNumber, string appVersion, string appSecretCode, IHttpSecurityMethodsSelector selector = null)
            : base()
        {
            this.phoneNumber = phoneNumber;
            phoneNumberText = string.Format("{0}", this.phoneNumber);
            app_version = appVersion; 
            app_secret = appSecretCode;
            // With no selector given, a SecurityMethodsSelector is created here, so
            // securityMethodsSelector is never null.
            if (selector == null)
            {
                selector = new SecurityMethodsSelector();
            }
            securityMethodsSelector = selector;

            credentials = CalculateBasicCredentials(phoneNumber);
        }

        /// <summary>
        /// Takes effect on the next request sent. It replaces only the updated credentials and
        /// leaves the phone-number-based ones untouched.
        /// </summary>
        public void UpdateCredentials(string username, string password)
        {
            updatedCredentials = CalculateCredentials(username, password);
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Retrieve details about which security method to use
            bool UseBasicAuthentication = securityMethodsSelector.ShouldUseBasicAuthentication(request);
            // All four decisions are taken per request, so different endpoints can get different
            // header sets from the same handler.
            bool UseUpdatedBasicAuthentication = securityMethodsSelector.ShouldUseUpdatedBasicAuthentication(request);
            bool UsePhoneNumber = securityMethodsSelector.ShouldUsePhoneNumber(request);
            bool UseAppSecretCode = securityMethodsSelector.ShouldUseAppSecretCode(request);

            // Add header values to the request
            request.Headers.Add(Headers.APPLICATION_VERSION, app_version);
            if (UsePhoneNumber)
            {
                request.Headers.Add(Headers.APPLICATION_PHONE_NUMBER_KEY, phoneNumberText);
            }

            if (UseAppSecretCode)
            {
                request.Headers.Add(Headers.APPLICATION_SECURITY_CODE_KEY, app_secret);
            }

            // Add and calculate appropriate credentials
            if(UseBasicAuthentication)
            {
                request.Headers.Add(Headers.APPLICATION_AUTHORIZATION_KEY, credentials);
            }
            else if (UseUpdatedBasicAuthentication && !string.IsNullOrEmpty(updatedCredentials))
            {
                request.Headers.Add(Headers.APPLICATION_AUTHORIZATION_KEY, updatedCredentials);
            }

            // proceed as normal
            return base.SendAsync(request, cancellationToken);
        }

        /// <summary>
        /// Offsets the number by 13 and returns it as text. For example, 5550100 becomes "5550113".
        /// </summary>
        private string CalculatePassword(long number)
        {
            number += 13;
            return number.ToString();
        }

        /// <summary>
        /// The username is the number itself and the password comes from CalculatePassword, so
        /// 5550100 gives the pair "5550100" and "5550113".
        /// </summary>
        private string CalculateBasicCredentials(long number)
        {
            return CalculateCredentials(number.ToString(), CalculatePassword(number));
        }

        /// <summary>
        /// Joins the username and password with a colon, UTF-8 encodes the result, Base64 encodes
        /// those bytes and prefixes "Basic ", which is the form of the HTTP Basic scheme.
        /// </summary>
        private string CalculateCredentials(string username, string password)
        {
            string encoded = string.Format("{0}:{1}", username, password);
            encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(encoded));

            return string.Format("Basic {0}", encoded);
        } 
    }
}
