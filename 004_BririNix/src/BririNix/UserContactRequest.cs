using System;
using System.Threading.Tasks;

using pelsarel;
using Newtonsoft.Json;

namespace BririNix
{
    /// <summary>
    /// ReasonCode is a long but the REASON_ constants are int; 0 (REASON_NOT_SPECIFIED) is also
    /// what a new instance holds before any value is set.
    /// </summary>
    public class UserContactRequest : BaseModel
    {
        #region Const
        /// <summary>
        /// Constant representing the REASON_NOT_SPECIFIED, which is the default.
        /// </summary>
        public const int REASON_NOT_SPECIFIED = 0;

        /// <summary>
        /// Constant representing the REASON_NON_JALVARIA reason.
        /// </summary>
        public const int REASON_NON_JALVARIA = 1;

        /// <summary>
        /// Constant representing the REASON_JALVARIA_PREPAID reason.
        /// </summary>
        public const int REASON_JALVARIA_PREPAID = 2;
        #endregion

        /// <summary>
        /// Public Constructor.
        /// </summary>
        public UserContactRequest() : base()
        {
        }

        /// <summary>
        /// Unique identifier for the contact request.
        /// </summary>
        [JsonProperty("id")]
        public String Id { get; set; }

        /// <summary>
        /// Phone number for the user.
        /// </summary>
        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Name of the user.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Returns the reason code for the UserContactRequest
        /// </summary>
        [JsonProperty("reasonCode")]
        public long ReasonCode {get; set;}


        /// <summary>
        /// Returns the email address for the UserContactRequest
        /// </summary>
        [JsonProperty("emailAddress")]
        public string EmailAddress {get; set;}

        /// <summary>
        /// Returns the UserContactRequest of the current user.
        /// </summary>
        /// <returns>The UserContactRequest, or null if the call failed</returns>
        public static async Task<UserContactRequest> Get()
        {
            UserContactRequest request;
            try
            {
                // Any failure, including a server error or a not-found reply, is caught below and
                // turned into null rather than rethrown.
                request = await Service.Instance.CallCustomApiAsyncGet<UserContactRequest>(Constants.ApiEndpoints.UserContactRequest_Get);
            }
            catch (Exception)
            {
                request = null;
            }
            return request;
        }

        /// <summary>
        /// Updates the user contact request
        /// </summary>
        public async Task<bool> Save()
        {
            // Id is formatted into the patch endpoint, so a request with no Id goes to an endpoint
            // with an empty segment.
            var apiEndPoint = string.Format(Constants.ApiEndpoints.UserContactRequest_Patch, Id);
            try
            {
                // The server's reply is discarded; this instance keeps its local values even if
                // the server changed or normalised them.
                await Service.Instance.CallCustomApiAsync<UserContactRequest, UserContactRequest>(apiEndPoint, this, PatchMethod);
                return true;
            }
            catch (Exception)
            {
            }
            // Reached only when the call threw; every exception type is swallowed here, so callers
            // get false with no detail.
            return false;
        }
    }
}
