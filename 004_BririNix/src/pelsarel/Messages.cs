/*
 * Wraps custom API calls for profile registration, message retrieval, card deletion and offer
 * enrollment, each routed through the Service singleton, passing the user id and encrypted id to
 * the call where used. Get turns a category bit mask plus paging, time, location and filter
 * arguments into a query string with BuildParametersString, formats it into the endpoint path and
 * maps a bad-request reply to UserNotFoundException. Service failures arrive as
 * GenericServiceCallException and become specific exceptions by status code or, for enrollment, by
 * matching the error body against the ErrorCode registry. The nested classes are the JSON request
 * and reply bodies.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Threading.Tasks;
using BririNix;
using Constants = BririNix.Constants;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;

namespace pelsarel
{
    public  class Messages
    {
        /// <summary>
        /// Each flag is a distinct power of two, so flags combine with | and BuildParametersString
        /// tests each one with &amp; to name it in the query.
        /// </summary>
        public static readonly uint CategorySettings = 1u;
        public static readonly uint CategoryCards = 2u;
        public static readonly uint CategoryCardLinkedOffers = 4u;
        public static readonly uint CategorySavings = 8u;
        public static readonly uint CategoryAffiliateCategories = 16u;
        public static readonly uint CategoryAffiliateDivisions = 32u;
        public static readonly uint CategoryAffiliateOffers = 64u;
        /// <summary>
        /// All bits set; this is Get's default and makes BuildParametersString omit the categories
        /// parameter entirely.
        /// </summary>
        public static readonly uint CategoryAll = uint.MaxValue;
        /// <summary>
        /// 16 | 32 = 48: affiliate categories and divisions only.
        /// </summary>
        public static readonly uint CategoryAllAffiliateOnly = CategoryAffiliateCategories | CategoryAffiliateDivisions;
        /// <summary>
        /// 1 | 8 | 16 | 32 = 57: leaves out cards, card-linked offers and affiliate offers.
        /// </summary>
        public static readonly uint CategoryAllNoAffiliateOffers = CategorySettings | CategorySavings | CategoryAffiliateCategories | CategoryAffiliateDivisions;

        public Messages()
        {
        }

        // PUBLIC

        public static async Task<ProfileCreated> RegisterNewProfile(string phoneNumberEncrypted)
        {
            // The encrypted phone number is sent both in the request body and as the call's
            // password.
            ProfileRequest profileRequest = new ProfileRequest(phoneNumberEncrypted);
            ProfileCreated profileCreated = null;
            try
            {
                profileCreated = await Service.Instance.CallCustomApiAsync<ProfileCreated, ProfileRequest>(Constants.ApiEndpoints.Messages_RegisterProfile, profileRequest, HttpMethod.Post, password: phoneNumberEncrypted);
            }
            catch(GenericServiceCallException e)
            {
                // A bad request maps to PhoneNumberNotFoundException and any other service failure
                // is wrapped in UnknownError; exceptions of other types pass through unchanged.
                if(e.StatusCode == HttpStatusCode.BadRequest) {
                    throw new PhoneNumberNotFoundException();
                }
                throw new UnknownError(e);
            }
            return profileCreated;
        }


        /// <summary>
        /// user_id fills the endpoint template's first placeholder and the query string its second;
        /// both ids are also handed to the call.
        /// </summary>
        public static async Task<MessagesReply> Get(string user_id, string encrypted_user_id, double? lat, double? lng, uint categories = uint.MaxValue, DateTime? since = null, long skip = 0, long take = 0, string groupon_category = null, string groupon_subcategory = null)
        {
            string parameters = BuildParametersString(categories, since, skip, take, lat, lng, groupon_category, groupon_subcategory);
            string endPointPath = string.Format(Constants.ApiEndpoints.Messages_GetMessages, user_id, parameters);
            MessagesReply messages = null;

			try
			{
				messages = await Service.Instance.CallCustomApiAsyncGet<MessagesReply>(endPointPath, user_id, encrypted_user_id);
			}
			catch(GenericServiceCallException e)
			{
				// Only BadRequest gets a specific exception; any other status rethrows the caught
				// exception.
				switch(e.StatusCode)
				{
				case HttpStatusCode.BadRequest:
					throw new UserNotFoundException();
				}
				throw e;
			}
				
            return messages;
        }

        public static async Task<MessagesReply> Get(string user_id, string encrypted_user_id = "", uint categories = uint.MaxValue, DateTime? since = null, long skip = 0, long take = 0, string groupon_category = null, string groupon_subcategory = null)
        {
            // Passes null lat and lng, so the query carries no location parameters.
            return await Get(user_id, encrypted_user_id, null, null, categories, since, skip, take, groupon_category, groupon_subcategory);
        }

        /// <summary>
        /// Puts ? before the first parameter and &amp; before each later one, in a fixed order:
        /// skip, take, since, lat, lng, the two groupon filters, then categories. Zero or negative
        /// skip and take, null dates and coordinates, and null or empty strings are left out.
        /// Example: skip 10, take 0 and categories 3 give ?skip=10&amp;categories=settings,cards,
        /// while all defaults give an empty string.
        /// </summary>
        private static string BuildParametersString(uint categories = uint.MaxValue, DateTime? since = null, long skip = 0, long take = 0, double? lat = null, double? lng = null, string groupon_category = null, string groupon_subcategory = null)
        {
            string paramString = string.Empty;
            if (skip>0)
            {
                paramString += (paramString.Length == 0 ? "?" : "&") + "skip=" + skip.ToString();
            }
            if (take>0)
            {
                paramString += (paramString.Length == 0 ? "?" : "&") + "take=" + take.ToString();
            }
            if (since != null && since.HasValue)
            {
                paramString += (paramString.Length == 0 ? "?" : "&") + "since=" + DateToString((DateTime)since);
            }
            if (lat != null && lat.HasValue)
            {
                // The invariant culture keeps a point as the decimal separator, e.g. "lat=1.5", on
                // any device culture.
                paramString += (paramString.Length == 0 ? "?" : "&") + "lat=" + lat.Value.ToString(CultureInfo.InvariantCulture);
            }
            if (lng != null && lng.HasValue)
            {
                paramString += (paramString.Length == 0 ? "?" : "&") + "lng=" + lng.Value.ToString(CultureInfo.InvariantCulture);
            }
            if (groupon_category != null && groupon_category.Length > 0)
            {
                paramString += (paramString.Length == 0 ? "?" : "&") + "groupon_category=" + groupon_category;
            }
            if (groupon_subcategory != null && groupon_subcategory.Length > 0)
            {
                paramString += (paramString.Length == 0 ? "?" : "&") + "groupon_subcategory=" + groupon_subcategory;
            }
            // Any mask other than all bits adds the parameter; a mask of 0 sends categories with
            // an empty value, and bits above 64 add no names.
            if (categories != CategoryAll)
			{
				paramString += (paramString.Length == 0 ? "?" : "&") + "categories=";
                string cats = string.Empty;
                if (categories != 0)
				{
                    if ((categories & CategorySettings) > 0)
                    {
                        cats += (cats.Length == 0 ? string.Empty : ",") + "settings";
                    }
                    if ((categories & CategoryCards) > 0)
                    {
                        cats += (cats.Length == 0 ? string.Empty : ",") + "cards";
                    }
                    if ((categories & CategoryCardLinkedOffers) > 0)
                    {
                        cats += (cats.Length == 0 ? string.Empty : ",") + "cardlinkedoffer";
                    }
                    if ((categories & CategorySavings) > 0)
                    {
                        cats += (cats.Length == 0 ? string.Empty : ",") + "savings";
                    }
                    if ((categories & CategoryAffiliateCategories) > 0)
                    {
                        cats += (cats.Length == 0 ? string.Empty : ",") + "affiliatecategories";
                    }
                    if ((categories & CategoryAffiliateDivisions) > 0)
                    {
                        cats += (cats.Length == 0 ? string.Empty : ",") + "affiliatedivisions";
                    }
                    if ((categories & CategoryAffiliateOffers) > 0)
                    {
                        cats += (cats.Length == 0 ? string.Empty : ",") + "affiliateoffer";
                    }
                }
                paramString += cats;
            }
            return paramString;
        }

        private static string DateToString(DateTime t)
        {
            // The "s" pattern gives yyyy-MM-ddTHH:mm:ss, and a literal Z is appended with no
            // time-zone conversion of the value.
            return t.ToString("s", CultureInfo.InvariantCulture) + "Z";
        }

        /// <summary>
        /// The card token fills the endpoint template's second placeholder. Service failures are
        /// rethrown as they are, while a ServerErrorException with InternalServerError becomes a
        /// GenericServiceCallException built from nulls, and other statuses are rethrown.
        /// </summary>
        public static async Task<bool> Delete(string user_id, string encrypted_user_id, string cardToken)
        {
            string endPointPath = string.Format(Constants.ApiEndpoints.Messages_DeleteCard, user_id, cardToken);
			try
			{
				return await Service.Instance.CallCustomApiAsyncDelete(endPointPath,username:user_id, password: encrypted_user_id);
			}
			catch(GenericServiceCallException ex)
			{
				throw ex; 
			} catch (ServerErrorException exStatus) {
				if (exStatus.StatusCode == HttpStatusCode.InternalServerError) {
					throw new GenericServiceCallException(null,null);
				} else {
					throw exStatus;
				}
			}
        }

		/// <summary>
		/// T is the reply type the caller expects from the enrollment endpoint; the token goes in
		/// the POST body and the ids act as username and password.
		/// </summary>
		public static async Task<T> EnrollInAnOffer<T>(string user_id, string encrypted_user_id, string offer_id, string token)
		{
			string endPointPath = string.Format(Constants.ApiEndpoints.Messages_EnrollInOffer, user_id, offer_id);
			EnrollOfferBody tokenBody = new EnrollOfferBody(token);
			GenericServiceCallException exceptionToThrow = null;

			try
			{		
				return await Service.Instance.CallCustomApiAsync<T, EnrollOfferBody>(endPointPath,
					tokenBody, HttpMethod.Post, username: user_id, password: encrypted_user_id); 
			}
			catch(GenericServiceCallException ex)
			{
				// The exception is kept and handled after the catch block, where its response body
				// can be read with await.
				exceptionToThrow = ex; 
			}

			if(exceptionToThrow != null)
			{
				if (exceptionToThrow.StatusCode == HttpStatusCode.BadRequest)
				{
					// The whole body text is looked up as an error-code name, so only a body
					// exactly equal to a registered name yields a specific exception; otherwise
					// the original exception is rethrown.
					string jsonString = await exceptionToThrow.Response.Content.ReadAsStringAsync();
					ErrorCode code = ErrorCode.FindErrorCode(jsonString);
					if (code != null)
						throw code.GetProperException();
				}

				throw exceptionToThrow; 
			}

			// Shouldn't get here, but in case, return default value for the expected T type
			// It can handle nullable, int, string or enums, for example
			return default(T);
		}

        /// <summary>
        /// Registry of known server error names, each tied to the exception type that
        /// EnrollInAnOffer throws for it.
        /// </summary>
        public class ErrorCode
        {
            /// <summary>
            /// Declared before the instances because static field initializers run in textual
            /// order, and each constructor below adds itself here; a later duplicate name would
            /// replace the earlier entry.
            /// </summary>
            private static readonly Dictionary<string, ErrorCode> values = new Dictionary<string, ErrorCode>();

            public static readonly ErrorCode PhoneNumberNotFound = new ErrorCode("phone_number_not_found", typeof(PhoneNumberNotFoundException));
            public static readonly ErrorCode UserNotFound = new ErrorCode("user_not_found", typeof(UserNotFoundException));
            public static readonly ErrorCode TokenNotFound = new ErrorCode("token_not_found", typeof(TokenNotFoundException));
            public static readonly ErrorCode CampaignIdNotFound = new ErrorCode("campaign_id_not_found", typeof(CampaignIdNotFoundException));
            public static readonly ErrorCode CreditCardNotCompatible = new ErrorCode("credit_card_not_compatible_with_this_offer", typeof(CreditCardNotCompatibleException));
            public static readonly ErrorCode OfferIsNotLive = new ErrorCode("offer_is_not_live", typeof(OfferIsNotLiveException));
            public static readonly ErrorCode OfferExpired = new ErrorCode("offer_is_expired", typeof(OfferHasExpiredException));
            public static readonly ErrorCode ActivationAlreadyExistsForOtherPublisher = new ErrorCode("activation_already_exists_for_another_publisher", typeof(ActivationAlreadyExistsForAnotherPublisherException));

            private readonly string name;
            private readonly Type exceptionType;

            /// <summary>
            /// Private, so the registry holds only the instances declared above; a null name would
            /// make the dictionary indexer throw.
            /// </summary>
            private ErrorCode(string name = null, Type exceptionType = null)
            {
                this.name = name;
                this.exceptionType = exceptionType;
                values[name] = this;
            }

            public override string ToString()
            {
                return name;
            }

            public static ErrorCode FindErrorCode(string name)
            {
                // Null or empty input returns null without a lookup; the match uses the
                // dictionary's default comparer, so it is case-sensitive.
                if (name == null || name.Length <= 0)
                    return null;
                ErrorCode code;
                return ErrorCode.values.TryGetValue(name, out code) ? code : null;
            }


            public BaseException GetProperException()
            {
                // Activator needs a public parameterless constructor on the exception type; a code
                // with no type yields null.
                if (exceptionType != null)
                    return (BaseException)Activator.CreateInstance(exceptionType);
                return null;
            }
        }

        public class ProfileCreated
        {
            public ProfileCreated() {}

            [JsonProperty("user_id")]
            public string UserId { get; set; }

            [JsonProperty("userUuid")]
            public string UserUUID { get; set; }
        }

        public class ProfileRequest
        {
            public ProfileRequest(string encrypted)
            {
                PhoneNumber = encrypted;
            }

            /// <summary>
            /// Serialized under this JSON name rather than as PhoneNumber.
            /// </summary>
            [JsonProperty("sjetvdheyw")]
            public string PhoneNumber { get; set; }
        }

        /// <summary>
        /// Reply to Get: the list of typed messages plus an optional server timestamp.
        /// </summary>
        public class MessagesReply
        {
            public MessagesReply() {}

            [JsonProperty("messages")]
            public List<Message> Messages { get; set; }

            [JsonProperty("timestamp")]
            public DateTime? Timestamp { get; set; }
        }

        public class Message
        {
            public Message() {}

            [JsonProperty("type")]
            public string Type { get; set; }

            /// <summary>
            /// Declared as object, so Json.NET leaves a nested JSON object or array as JObject or
            /// JArray for the caller to read according to Type.
            /// </summary>
            [JsonProperty("content")]
            public object Content { get; set; }
        }

		/// <summary>
		/// Enrollment request body, serialized as a single token property.
		/// </summary>
		private class EnrollOfferBody
		{
			public EnrollOfferBody(string token)
			{
				Token = token;
			}

			[JsonProperty("token")]
			public string Token { get; set; }
		}
	}
}
