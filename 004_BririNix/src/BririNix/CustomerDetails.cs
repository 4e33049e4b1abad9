/*
 * Customer profile fields, serialized with the lower-camel JSON names given by JsonProperty and
 * sent to the customer-details endpoint through the shared Service instance.
 */
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;

namespace BririNix
{
    public class CustomerDetails : BaseModel
    {
        public CustomerDetails(): base()
        {

        }

        [JsonProperty("dateOfBirth")]
        public string DateOfBirth { get; set; }

        [JsonProperty("gender")]
        public int Gender { get; set; }

        [JsonProperty("zipcode")]
        public string ZipCode { get; set; }

        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("income")]
        public int Income { get; set; }

        [JsonProperty("children")]
        public int Children { get; set; }

        [JsonProperty("appVersion")]
        public string AppVersion { get; set; }
        
        /// <summary>
        /// Builds the user's customer-details path, then posts this object through
        /// Service.Instance. It returns false when that call returns false and also when any
        /// exception is thrown, so callers cannot tell a rejected save from a failed request.
        /// </summary>
        public async Task<bool> Save(string user_id, string username, string password)
        {
            string api = string.Format(Constants.ApiEndpoints.Messages_CustomerDetails, user_id);
            try
            {
                return await Service.Instance.CallCustomApiAsyncPost<CustomerDetails>(api, this, username, password);
            }
            catch (System.Exception)
            {
            }
            return false;
        }
    }
}
