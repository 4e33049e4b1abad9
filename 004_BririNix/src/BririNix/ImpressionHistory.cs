/*
 * Holds an impression count for one date and loads or patches it through the shared Service.
 * GetAll unwraps a ReplyList, Get fetches one entry by timestamp, and Save patches the entry at
 * the endpoint built from its own Date. Failures are swallowed and come back as null or false.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Newtonsoft.Json;

namespace BririNix
{
	public class ImpressionHistory : BaseModel
	{
		#region Constructor

		public ImpressionHistory()
		{
		}

		#endregion
		#region Properties

		[JsonProperty("date")]
		public long Date
		{
			get;
			set;
		}
		[JsonProperty("impressionCount")]
		public int ImpressionCount
		{
			get;
			set;
		}

		#endregion

		#region Statics

		public class ReplyList
		{
			public ReplyList()
			{
			}

			[JsonProperty("items")]
			public List<ImpressionHistory> Items
			{
				get;
				set;
			}
		}

		/// <summary>
		/// Only return null when an error occured.
		/// </summary>
		public static async Task<List<ImpressionHistory>> GetAll()
		{
			var result = default(ReplyList);
			try
			{
				result = await Service.Instance.CallCustomApiAsyncGet<ReplyList>(Constants.ApiEndpoints.ImpressionHistory_All_Get);
			}
			catch
			{
			}

			// Null covers both a swallowed exception and a reply that came back as null; a reply
			// without an items array still passes and returns a null Items.
			if (result == null)
			{
				return null;
			}

			return result.Items;
		}
		/// <summary>
		/// Only return null when an error occured.
		/// </summary>
		public static async Task<ImpressionHistory> Get(long timestamp)
		{
			string invokeString = string.Format(Constants.ApiEndpoints.ImpressionHistory_Get, timestamp);

			var result = default(ImpressionHistory);
			try
			{
				result = await Service.Instance.CallCustomApiAsyncGet<ImpressionHistory>(invokeString);
			}
			catch
			{
			}

			return result;
		}

		#endregion
		#region Methods

		public async Task<bool> Save()
		{
			try
			{
				// Date both addresses the entry and is sent in the body, unlike Amount, whose key
				// field is excluded from serialization.
				string invokeString = string.Format(Constants.ApiEndpoints.ImpressionHistory_Patch, this.Date);

				await Service.Instance.CallCustomApiAsync<ImpressionHistory, ImpressionHistory>(invokeString, this, PatchMethod);

				return true;
			}
			catch
			{
			}

			return false;
		}

		#endregion
	}
}
