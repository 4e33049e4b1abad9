/*
 * Holds one phone-number migration record that is read from and written to JSON under the names
 * given in its JsonProperty attributes. Get, GetAny and MigrateNumber each put their argument into
 * an endpoint template and fetch a record through Service.Instance with a GET. Save sends this
 * instance back with BaseModel.PatchMethod to an endpoint built from Id. Every call catches any
 * exception and reports it as null or false, so a null result may mean either a failed call or an
 * empty reply.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace BririNix
{
    public class NumberMigrate : BaseModel
    {
        public const int STATE_PENDING = 0;
        public const int STATE_COMPLETE = 1;
        public const int STATE_PROCESSED = 2;

        public NumberMigrate()
        {
        }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("profileId")]
        public string ProfileId { get; set; }

        [JsonProperty("fromPhoneNumber")]
        public long FromPhoneNumber { get; set; }

        [JsonProperty("toPhoneNumber")]
        public long ToPhoneNumber { get; set; }

        [JsonProperty("date")]
        public long Date { get; set; }

        [JsonProperty("state")]
        public int State { get; set; }

        public static async Task<NumberMigrate> Get(long phoneNumber)
        {
            try
            {
                // string.Format puts phoneNumber into the NumberMigrate_Get template; GetAny
                // differs only in the template it formats.
                return await Service.Instance.CallCustomApiAsyncGet<NumberMigrate>(string.Format(BririNix.Constants.ApiEndpoints.NumberMigrate_Get, phoneNumber));
            }
            catch (Exception)
            {
            }
            return null;
        }

        public static async Task<NumberMigrate> GetAny(long phoneNumber)
        {
            try
            {
                return await Service.Instance.CallCustomApiAsyncGet<NumberMigrate>(string.Format(BririNix.Constants.ApiEndpoints.NumberMigrate_GetAny, phoneNumber));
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
                // Id fills the endpoint, so it must be set before saving; the response is
                // discarded and this instance keeps its local values.
                await Service.Instance.CallCustomApiAsync<NumberMigrate, NumberMigrate>(string.Format(BririNix.Constants.ApiEndpoints.NumberMigrate_Patch, this.Id), this, BaseModel.PatchMethod);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        public static async Task<NumberMigrate> MigrateNumber(string recordId)
        {
            try
            {
                // Takes a record id rather than a phone number and still uses a GET, returning
                // whatever record the service sends back.
                return await Service.Instance.CallCustomApiAsyncGet<NumberMigrate>(string.Format(BririNix.Constants.ApiEndpoints.NumberMigrate_MigrateNumber, recordId));
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
