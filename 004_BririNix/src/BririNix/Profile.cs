/*
 * Holds the user's profile, read from and written to JSON. Get fetches it from a fixed endpoint.
 * Save sends this instance with BaseModel.PatchMethod and then copies the service's returned
 * values back through assignValuesFrom. The ShouldSerialize methods leave PhoneNumber and
 * StartDate out of outgoing JSON, so a patch never sends them, though both are still read from
 * responses.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace BririNix
{
    public class Profile : BaseModel
    {
        public const int PROFILE_STATE_ACTIVE = 0;
        public const int PROFILE_STATE_INACTIVE = 1;
        public const int PROFILE_STATE_DELETED = 2;

        public const int SUBSCRIBER_UNKNOWN = 0;
        public const int SUBSCRIBER_PAID = 1;
        public const int SUBSCRIBER_PRE_PAID = 2;
        public const int SUBSCRIBER_NON_JALVARIA = 3;

        public Profile()
        {
            // SUBSCRIBER_UNKNOWN is 0, the same as the int default, so this assignment only makes
            // the starting state explicit.
            this.SubscriberState = Profile.SUBSCRIBER_UNKNOWN;
        }

        [JsonProperty("phoneNumber")]
        public long PhoneNumber { get; set; }

        [JsonProperty("startDate")]
        public long StartDate { get; set; }

        [JsonProperty("earningsEndDate")]
        public long EarningsEndDate { get; set; }

        [JsonProperty("serverEarningsEndDate")]
        public long ServerEarningsEndDate { get; set; }

        [JsonProperty("lastReportDate")]
        public long LastReportDate { get; set; }

        [JsonProperty("tcAcceptedDate")]
        public long TCAcceptedDate { get; set; }

        [JsonProperty("tcAcceptedVersion")]
        public int TCAccepedVersion { get; set; }

        [JsonProperty("pfAcceptedDate")]
        public long PFTCAcceptedDate { get; set; }

        [JsonProperty("pfAcceptedVersion")]
        public int PFTCAcceptedVersion { get; set; }

        [JsonProperty("lockscreenOffDate")]
        public long LockScreenOffDate { get; set; }

        [JsonProperty("totalSavings")]
        public int TotalSavings { get; set; }

        [JsonProperty("profileState")]
        public int ProfileState { get; set; }

        [JsonProperty("subscriberState")]
        public int SubscriberState { get; set; }

        /// <summary>
        /// Returns null on any exception.
        /// </summary>
        public static async Task<Profile> Get()
        {
            try
            {
                return await Service.Instance.CallCustomApiAsyncGet<Profile>(BririNix.Constants.ApiEndpoints.Profile_Get);
            }
            catch (Exception)
            {
            }
            return null;
        }

        public async Task<bool> Save()
        {
            try
            {
                Profile savedProfile = await Service.Instance.CallCustomApiAsync<Profile, Profile>(BririNix.Constants.ApiEndpoints.Profile_Patch, this, BaseModel.PatchMethod);
                // If the service returns null, assignValuesFrom returns false and changes nothing,
                // yet Save still returns true because that result is ignored.
                this.assignValuesFrom(savedProfile);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Copies every server-side field except PhoneNumber, so the local phone number is never
        /// replaced by the response. Returns false only for a null argument.
        /// </summary>
        private bool assignValuesFrom(Profile p)
        {
            if (p == null)
            {
                return false;
            }

            this.StartDate = p.StartDate;
            this.EarningsEndDate = p.EarningsEndDate;
            this.ServerEarningsEndDate = p.ServerEarningsEndDate;
            this.LastReportDate = p.LastReportDate;
            this.TCAcceptedDate = p.TCAcceptedDate;
            this.TCAccepedVersion = p.TCAccepedVersion;
            this.PFTCAcceptedDate = p.PFTCAcceptedDate;
            this.PFTCAcceptedVersion = p.PFTCAcceptedVersion;
            this.LockScreenOffDate = p.LockScreenOffDate;
            this.TotalSavings = p.TotalSavings;
            this.ProfileState = p.ProfileState;
            this.SubscriberState = p.SubscriberState;

            return true;
        }

        /// <summary>
        /// Newtonsoft.Json calls ShouldSerializePhoneNumber by naming convention; returning false
        /// leaves "phoneNumber" out of every serialized Profile, including the Save body.
        /// </summary>
        public bool ShouldSerializePhoneNumber()
        {
            return false;
        }

        /// <summary>
        /// Same convention for StartDate: "startDate" is never sent, but it is still deserialized,
        /// and assignValuesFrom copies it in after a save.
        /// </summary>
        public bool ShouldSerializeStartDate()
        {
            return false;
        }
    }
}
