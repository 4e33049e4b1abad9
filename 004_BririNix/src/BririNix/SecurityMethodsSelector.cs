/*
 * Tells the HTTP layer which credentials to attach to each request, based only on whether its URI
 * contains "/api/v1/". Requests to such endpoints get the updated basic authentication. All other
 * requests get the older basic authentication plus the phone number. The app secret code is
 * requested for every request, whatever the endpoint.
 */
using System;
using System.Net.Http;

namespace BririNix
{
    public class SecurityMethodsSelector : IHttpSecurityMethodsSelector
    {
        public SecurityMethodsSelector()
        {
        }

        public bool ShouldUseBasicAuthentication(HttpRequestMessage request)
        {
            return IsOldApiEndpoint(request);
        }

        public bool ShouldUseUpdatedBasicAuthentication(HttpRequestMessage request)
        {
            return IsNewApiEndpoint(request);
        }

        public bool ShouldUsePhoneNumber(HttpRequestMessage request)
        {
            return IsOldApiEndpoint(request);
        }

        public bool ShouldUseAppSecretCode(HttpRequestMessage request)
        {
            return true;
        }

        public void ReportSelectedMethods(HttpRequestMessage request, bool basic, bool phone, bool secret)
        {
        }

        private bool IsNewApiEndpoint(HttpRequestMessage r)
        {
            return r.RequestUri.ToString().Contains("/api/v1/");
        }

        private bool IsOldApiEndpoint(HttpRequestMessage r)
        {
            return !IsNewApiEndpoint(r);
        }
    }
}
