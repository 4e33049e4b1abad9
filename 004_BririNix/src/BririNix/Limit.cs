/*
 * Holds two long-valued dates and two int counters, one pair for swipes and one for videos, mapped
 * to JSON names, and syncs them with a custom API through the shared Service singleton. Get
 * fetches a fresh instance, while Save sends this one with the patch method and then copies the
 * server's reply back into its own properties. Both methods catch every exception and report
 * failure as null or false.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BririNix;
using pelsarel;

namespace BririNix
{
	public class Limit: BaseModel
	{
        public Limit() { }

        [JsonProperty("swipesPerSwipeMinutesDate")]
        public long SwipesPerSwipeMinutesDate
        {
            get; set;
        }

        [JsonProperty("swipesPerSwipeMinutesCounter")] 
        public int SwipesPerSwipeMinutesCounter
        {
            get; set;
        }

        [JsonProperty("videosPerVideoMinutesDate")]
        public long VideosPerVideoMinutesDate
        {
            get; set;
        }

        [JsonProperty("videoPerVideoMinutesCounter")]
        public int VideoPerVideoMinutesCounter
        {
            get; set;
        }

        /// <summary>
        /// Any exception from the call becomes a null result, so callers cannot tell failure kinds
        /// apart.
        /// </summary>
        public static async Task<Limit> Get()
		{
            try
            {
                return await Service.Instance.CallCustomApiAsyncGet<Limit>(Constants.ApiEndpoints.Limit_Get);
            }
            catch(Exception)
            {
            }
            return null;
		}

		public async Task<bool> Save()
        {
			try
			{
                Limit savedLimit = await Service.Instance.CallCustomApiAsync<Limit, Limit>(Constants.ApiEndpoints.Limit_Patch, this, BaseModel.PatchMethod);
			    // Replaces all four values with what the server returned; a null reply leaves them
			    // as they were.
			    assignValuesFrom(savedLimit);
				return true;
			}
            catch (Exception) 
            {
            }
			return false;

		}

		private bool assignValuesFrom(Limit model)
		{
			if (model == null)
				return false;
			SwipesPerSwipeMinutesDate = model.SwipesPerSwipeMinutesDate;
            SwipesPerSwipeMinutesCounter = model.SwipesPerSwipeMinutesCounter;
			VideosPerVideoMinutesDate = model.VideosPerVideoMinutesDate;
            VideoPerVideoMinutesCounter = model.VideoPerVideoMinutesCounter;
			return true;
		}
	}
}
