/*
 * Fetches one PIN string from a fixed endpoint. The reply's "randompin" field maps to Pin. GetPin
 * returns only that string, or null when the call throws or the reply is null.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace BririNix
{
    public class RandomPin : BaseModel
    {
        public RandomPin()
        {
        }

        [JsonProperty("randompin")]
        public string Pin { get; set; }

        public static async Task<string> GetPin()
        {
            try
            {
                RandomPin p = await Service.Instance.CallCustomApiAsyncGet<RandomPin>(BririNix.Constants.ApiEndpoints.RandomPin_GetPin);
                if(p != null)
                {
                    return p.Pin;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
