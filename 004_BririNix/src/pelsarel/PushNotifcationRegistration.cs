/*
 * Registers a device for push notifications. It puts user_id and registration_id into an endpoint,
 * then posts a PushRegistrationRequest carrying platform and projectNumber, together with username
 * and password, through CallCustomApiAsyncPost, and returns that call's bool.
 */
using System;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace pelsarel
{
    public class PushNotifcationRegistration
    {
        public PushNotifcationRegistration()
        {
        }

        public static async Task<Boolean> Register(String user_id, String registration_id, PushRegistrationRequest pushReq, String username, String password)
        {
            // The endpoint is built before the try, so an exception from String.Format here is not
            // caught below.
            string endpoint = String.Format(BririNix.Constants.ApiEndpoints.Messages_PushRegistration, user_id, registration_id);
            try
            {
                return await BririNix.Service.Instance.CallCustomApiAsyncPost<PushRegistrationRequest>(endpoint, pushReq, username, password);
            }
            catch (GenericServiceCallException)
            {
            }
            catch (Exception)
            {
            }
            return false;
        }

        public class PushRegistrationRequest
        {
            public PushRegistrationRequest()
            {
            }

            [JsonProperty("platform")]
            public String Platform { get; set; }
            [JsonProperty("projectNumber")]
            public String ProjectNumber { get; set; }
        }
    }
}
