/*
 * Describes one advert as read from the API's JSON and fetches the adverts that are in a given
 * state. GetAdverts fills the state into an endpoint template, asks the shared Service for a
 * ReplyList wrapper and unwraps its Items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Newtonsoft.Json;

namespace BririNix
{
	public class Advert : BaseModel
	{
		#region Constructor

		public Advert()
		{
		}

		#endregion
		#region Properties

		[JsonProperty("state")]
		public int State
		{
			get;
			set;
		}
		[JsonProperty("imageFileUrl")]
		public string ImageFileUrl
		{
			get;
			set;
		}
		[JsonProperty("action")]
		public string Action
		{
			get;
			set;
		}
		[JsonProperty("data")]
		public string Data
		{
			get;
			set;
		}
		[JsonProperty("guid")]
		public string Guid
		{
			get;
			set;
		}
		[JsonProperty("buttonText")]
		public string ButtonText
		{
			get;
			set;
		}

		#endregion
		#region Constants

		/// <summary>
		/// These are the values for State and for the state argument of GetAdverts; for example,
		/// GetAdverts(STATE_ACTIVE) puts 1 into the endpoint template.
		/// </summary>
		public const int STATE_INACTIVE = 0;
		public const int STATE_ACTIVE   = 1;
		public const int STATE_PREVIEW  = 2;

		#endregion

		#region Statics

		public class ReplyList
		{
			public ReplyList()
			{
			}

			[JsonProperty("items")]
			public List<Advert> Items
			{
				get;
				set;
			}
		}

		public static async Task<List<Advert>> GetAdverts(int state)
		{
			string invokeString = string.Format(Constants.ApiEndpoints.Adverts_State_Get, state);

			var result = default(ReplyList);
			try
			{
				result = await Service.Instance.CallCustomApiAsyncGet<ReplyList>(invokeString);
			}
			catch
			{
			}

			// The exception above is swallowed, so null here means either that the call failed or
			// that the reply held nothing.
			if (result == null)
			{
				return null;
			}

			return result.Items;
		}

		#endregion
	}
}
