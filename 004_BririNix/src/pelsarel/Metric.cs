/*
 * Collects analytics events for one user and posts them as a single JSON document to a given URL.
 * The API key travels in an Analytics-API-Key header. PostAsync serializes the whole object,
 * including UserUid and every queued EventItem, writes it as UTF-8, and reports only success or
 * failure as a bool.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace pelsarel
{
    public class Metric : BririNix.BaseModel
    {
        
        /// <summary>
        /// One analytics event. A null Timestamp is still written, as JSON null, under Newtonsoft's
        /// default settings.
        /// </summary>
        public class EventItem
        {
            [JsonProperty("evt")]
            public string Event { get; set; }
            [JsonProperty("timestamp")]
            public DateTime? Timestamp { get; set; }
            [JsonProperty("data")]
            public string Data { get; set; }
        }

        public Metric() 
        {
            // Starts with an empty list, so callers can add events without a null check.
            Events = new List<EventItem>();
        }

        [JsonProperty("userUid")]
        public string UserUid { get; set; }
        [JsonProperty("events")]
        public List<EventItem> Events { get; set; }

        /// <summary>
        /// The request is created before the try block, so a bad URL throws to the caller instead
        /// of returning false. Any response that completes returns true after its body has been
        /// read to the end. A WebException, which includes error HTTP statuses, drains and disposes
        /// any error body, and every other exception is swallowed. Both of those cases return
        /// false.
        /// </summary>
        public async Task<bool> PostAsync(string url, string key)
        {
            var httpRequest = WebRequest.Create(url) as HttpWebRequest;
            httpRequest.ContentType = "application/json";
            httpRequest.Method = "POST";
            httpRequest.Headers["Analytics-API-Key"] = key;

            try
            {
                var strJson = JsonConvert.SerializeObject(this);
                Byte[] bytes = System.Text.Encoding.UTF8.GetBytes(strJson);

                // The body must be fully written and the stream closed before GetResponseAsync
                // sends the request and waits for the reply.
                using (var stream = await httpRequest.GetRequestStreamAsync())
                    stream.Write(bytes, 0, bytes.Length);

                using var response = await httpRequest.GetResponseAsync();
                using var sr = new System.IO.StreamReader(response.GetResponseStream());
                sr.ReadToEnd();
                return true;
            }
            catch (WebException wex)
            {
                if (wex.Response != null)
                {
                    using var errorResponse = wex.Response;
                    using var errorReader = new System.IO.StreamReader(errorResponse.GetResponseStream());
                    errorReader.ReadToEnd();
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
