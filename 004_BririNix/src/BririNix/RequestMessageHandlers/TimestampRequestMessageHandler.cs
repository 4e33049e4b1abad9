/*
 * Delegating handler that stamps every outgoing request with the current UTC time in three forms:
 * a custom header holding a Windows file-time number, the standard Date header and an x-ms-date
 * header. Each form reads the clock separately, so the three values can differ slightly.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Threading;
using System.Globalization;
using BririNix.Constants;

namespace BririNix.RequestMessageHandlers
{
    public class TimestampRequestMessageHandler : DelegatingHandler
    {
        public TimestampRequestMessageHandler()
            : base()
        {
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {

            // Add Coordinated Univeral Time
            string UtcTimestamp = DateTime.UtcNow.ToFileTime().ToString();

            request.Headers.Add(Headers.APPLICATION_TIMESTAMP_KEY, UtcTimestamp);

            // Add the RFC1123-compliant date https://tools.ietf.org/html/rfc7231
            request.Headers.Date = DateTimeOffset.UtcNow;

            // Add the date x-ms- variation https://msdn.microsoft.com/en-us/library/azure/dd179428.aspx#rfc_1123
            string XUtcDate = DateTime.UtcNow.ToString("R", CultureInfo.InvariantCulture);
            request.Headers.Add("x-ms-date", XUtcDate);

            return base.SendAsync(request, cancellationToken);
        }
    }
}
