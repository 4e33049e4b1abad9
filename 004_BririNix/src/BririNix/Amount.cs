/*
 * Holds one earnings record, with counts and amounts per activity, keyed by EarningsEndDate, and
 * reads or patches it through the shared Service. The static Get methods return the latest record,
 * one record by timestamp, or all records through a ReplyList wrapper. Save sends the instance
 * back to the endpoint built from its own EarningsEndDate. Each call swallows exceptions and
 * reports failure as null or false.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Newtonsoft.Json;

namespace BririNix
{
	public class Amount : BaseModel
	{
		#region Constructor

		/// <summary>
		/// The constructor is private, so code outside this class cannot create one with new;
		/// callers get instances from Get or GetAll.
		/// </summary>
		private Amount()
		{
		}

		#endregion
		#region Properties

		/// <summary>
		/// Do NOT set this value.
		/// </summary>
		public bool ShouldSerializePhoneNumber()
		{
			// Json.NET calls ShouldSerialize<Name> before it writes a property; returning false
			// leaves phoneNumber out of the JSON this object is serialized to, while the value is
			// still read when deserializing.
			return false;
		}

		/// <summary>
		/// Do NOT set this value.
		/// </summary>
		public bool ShouldSerializeEarningsEndDate()
		{
			// Likewise keeps earningsEndDate out of the Save body; the value still reaches the
			// server, formatted into the URL.
			return false;
		}

		[JsonProperty("phoneNumber")]
		public long PhoneNumber
		{
			get;
			set;
		}
		[JsonProperty("earningsEndDate")]
		public long EarningsEndDate
		{
			get;
			set;
		}
		[JsonProperty("videoCount")]
		public int VideoCount
		{
			get;
			set;
		}
		[JsonProperty("videoAmount")]
		public int VideoAmount
		{
			get;
			set;
		}
		[JsonProperty("surveyCount")]
		public int SurveyCount
		{
			get;
			set;
		}
		[JsonProperty("surveyAmount")]
		public int SurveyAmount
		{
			get;
			set;
		}
		[JsonProperty("swipeCount")]
		public int SwipeCount
		{
			get;
			set;
		}
		[JsonProperty("swipeAmount")]
		public int SwipeAmount
		{
			get;
			set;
		}
		[JsonProperty("swipeGoal")]
		public int SwipeGoal
		{
			get;
			set;
		}
		[JsonProperty("lockScreenCredit")]
		public int LockScreenCredit
		{
			get;
			set;
		}
		[JsonProperty("impressionQualified")]
		public bool ImpressionQualified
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
			public List<Amount> Items
			{
				get;
				set;
			}
		}

		/// <summary>
		/// Only return null when an error occured.
		/// </summary>
		public static async Task<List<Amount>> GetAll()
		{
			var result = default(ReplyList);
			try
			{
				result = await Service.Instance.CallCustomApiAsyncGet<ReplyList>(Constants.ApiEndpoints.Amount_All_Get);
			}
			catch
			{
			}

			if (result == null)
			{
				return null;
			}

			return result.Items;
		}
		/// <summary>
		/// Only return null when an error occured.
		/// </summary>
		public static async Task<Amount> Get()
		{
			var result = default(Amount);
			try
			{
				result = await Service.Instance.CallCustomApiAsyncGet<Amount>(Constants.ApiEndpoints.Amount_GetLatest);
			}
			catch
			{
			}

			return result;
		}
		/// <summary>
		/// Only return null when an error occured.
		/// </summary>
		public static async Task<Amount> Get(long timestamp)
		{
			string invokeString = string.Format(Constants.ApiEndpoints.Amount_TS_Get, timestamp);

			var result = default(Amount);
			try
			{
				result = await Service.Instance.CallCustomApiAsyncGet<Amount>(invokeString);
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
				// The record is addressed by EarningsEndDate, so the instance must still hold the
				// value it was fetched with.
				string invokeString = string.Format(Constants.ApiEndpoints.Amount_TS_Patch, this.EarningsEndDate);

				await Service.Instance.CallCustomApiAsync<Amount, Amount>(invokeString, this, PatchMethod);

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
