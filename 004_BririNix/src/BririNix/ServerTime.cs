/*
 * Fetches the server's clock information in one GET, and the JSON deserializer fills the
 * properties by the names in their JsonProperty attributes. The time-difference values are taken
 * as the server sends them; nothing here computes them.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;

using BririNix.Constants;

namespace BririNix
{
    public class ServerTime : BaseModel
    {
        public ServerTime() { }

        [JsonProperty("serverLocalDateTime")]
        public DateTime ServerLocalTime
        {
            get;
            set;
        }

        [JsonProperty("serverUtcDateTime")]
        public DateTime ServerUtcTime
        {
            get;
            set;
        }

        [JsonProperty("serverUtcTimestamp")]
        public long ServerUtcTimestamp
        {
            get;
            set;
        }

        [JsonProperty("timeDifferenceToServer")]
        public long TimeDifference
        {
            get;
            set;
        }

        [JsonProperty("timeDifferenceToServerInMilliseconds")]
        public long TimeDifferenceInMilliseconds
        {
            get;
            set;
        }

        /// <summary>
        /// Any exception during the call is swallowed and reported as null, so callers must
        /// null-check before reading the times.
        /// </summary>
        public static async Task<ServerTime> Get()
        {
            try
            {
                return await Service.Instance.CallCustomApiAsyncGet<ServerTime>(
                    ApiEndpoints.ServerTime_Get);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
