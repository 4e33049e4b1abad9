/*
 * Loads server-side configuration rules, sent as a flat list of id/value records, and copies the
 * recognised ones onto typed properties of a new Rules object. Get simply awaits
 * getValuesFromService. That method calls the rules endpoint through Service.Instance,
 * deserializes the JSON into the private RuleRecord.Reply shape, and walks the items through a
 * switch keyed on each record's id. Each property is filled from the value slot its case reads, so
 * the server must put the value in that slot. Properties whose id never arrives keep their default
 * value.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Threading.Tasks;

using Newtonsoft.Json;

using BririNix.Constants;

namespace BririNix
{
    /// <summary>
    /// Holds one snapshot of the rules; an instance made with the public constructor has every
    /// number at 0, every flag false and every string null until getValuesFromService fills it.
    /// </summary>
    public class Rules : BaseModel
    {
        public Rules() { }


        public int LockScreenCredit {
            get;
            set;
        }

        public int SwipeGoal {
            get;
            set;
        }

        public int VideoCredit {
            get;
            set;
        }

        /// <summary>
        /// The only fractional rule; it is read from the record's floatValue slot, while the other
        /// numeric rules come from intValue.
        /// </summary>
        public float SurveyAdjuster {
            get;
            set;
        }

        public int RatioUSCCAds {
            get;
            set;
        }

        public int RatioAOLContent {
            get;
            set;
        }

        public int RatioAOLAds {
            get;
            set;
        }

        public int TCVersion {
            get;
            set;
        }

        public int PollFishTCVersion { get; set; }

        public int Function {
            get;
            set;
        }

        public int SwipesPerSwipeMinutes {
            get;
            set;
        }

        public int SwipeMinutes {
            get;
            set;
        }

        public int VideosPerVideoMinutes {
            get;
            set;
        }

        public int VideoMinutes {
            get;
            set;
        }

        public int ImpressionsPerImpressionDays {
            get;
            set;
        }

        public int ImpressionDays {
            get;
            set;
        }

        /// <summary>
        /// The three string rules stay null when their ids are missing from the reply.
        /// </summary>
        public string AndroidClientVersion {
            get;
            set;
        }

        public string AOLLockScreenConfig { get; set; }

        public string AdaptTvConfig { get; set; }

        public int RatioSponsorAds { get; set; }

        /// <summary>
        /// Both flags come from boolValue and stay false when their ids are missing from the reply.
        /// </summary>
        public bool LocationReportingModeEnabled { get; set; }

        public bool AdCachingEnabled { get; set; }

        public int MobileDataLimitKB { get; set; }

        public int MobileDataLimitMinutes { get; set; }

        /// <summary>
        /// Returns null when the service call throws or its reply is null or has no items list.
        /// Otherwise it returns a new instance on each call, so callers must check for null before
        /// reading.
        /// </summary>
        public static async Task<Rules> Get()
        {
            return await getValuesFromService();
        }

        private static async Task<Rules> getValuesFromService()
        {
            // Created before the call so that each matched record can be written onto it; ids that
            // never appear leave the matching property at its default.
            Rules rules = new Rules();

            Rules.RuleRecord.Reply reply = null;

            try
            {
                reply = await Service.Instance.CallCustomApiAsyncGet<Rules.RuleRecord.Reply>(
                    ApiEndpoints.Rules_Get);
            }
            catch (Exception)
            {
                // Any exception from the service call, whatever its cause, is swallowed and
                // becomes a null result, so the caller cannot tell failures apart.
                return null;
            }

            // A reply without an items list counts as a failure rather than an empty rule set; an
            // empty list passes this check and yields an object holding only defaults.
            if (reply == null || reply.Items == null)
                return null;

            // Records are applied in list order, so if the same id appears twice the later
            // record's value wins.
            foreach (var item in reply.Items)
            {
                // C# string switches compare ordinally and case-sensitively, so an id must match a
                // case label exactly; for example, a record with id "swipegoal" falls to the
                // default branch.
                switch (item.Id)
                {
                    case "SwipeGoal":
                        rules.SwipeGoal = item.IntValue;
                        break;
                    case "LockScreenCredit":
                        rules.LockScreenCredit = item.IntValue;
                        break;
                    case "VideoCredit":
                        rules.VideoCredit = item.IntValue;
                        break;
                    // This label is matched exactly as written, with a capital D, and it fills
                    // SurveyAdjuster from floatValue.
                    case "SurveyADjuster":
                        rules.SurveyAdjuster = item.FloatValue;
                        break;
                    case "RatioUSCCAds":
                        rules.RatioUSCCAds = item.IntValue;
                        break;
                    case "RatioAOLAds":
                        rules.RatioAOLAds = item.IntValue;
                        break;
                    case "RatioAOLContent":
                        rules.RatioAOLContent = item.IntValue;
                        break;
                    case "TCVersion":
                        rules.TCVersion = item.IntValue;
                        break;
                    case "PollFishTCVersion":
                        rules.PollFishTCVersion = item.IntValue;
                        break;
                    case "Function":
                        rules.Function = item.IntValue;
                        break;
                    case "SwipesPerSwipeMinutes":
                        rules.SwipesPerSwipeMinutes = item.IntValue;
                        break;
                    case "SwipeMinutes":
                        rules.SwipeMinutes = item.IntValue;
                        break;
                    case "VideosPerVideoMinutes":
                        rules.VideosPerVideoMinutes = item.IntValue;
                        break;
                    case "VideoMinutes":
                        rules.VideoMinutes = item.IntValue;
                        break;
                    case "ImpressionsPerImpressionDays":
                        rules.ImpressionsPerImpressionDays = item.IntValue;
                        break;
                    case "ImpressionDays":
                        rules.ImpressionDays = item.IntValue;
                        break;
                    case "AndroidClientVersion":
                        rules.AndroidClientVersion = item.StringValue;
                        break;
                    case "AOLLockScreenConfig":
                        rules.AOLLockScreenConfig = item.StringValue;
                        break;
                    case "AdaptTvConfig":
                        rules.AdaptTvConfig = item.StringValue;
                        break;
                    case "RatioSponsorAds":
                        rules.RatioSponsorAds = item.IntValue;
                        break;
                    case "LocationReportingModeEnabled":
                        rules.LocationReportingModeEnabled = item.BoolValue;
                        break;
                    case "AdCachingEnabled":
                        rules.AdCachingEnabled = item.BoolValue;
                        break;
                    case "MobileDataLimitKB":
                        rules.MobileDataLimitKB = item.IntValue;
                        break;
                    case "MobileDataLimitMinutes":
                        rules.MobileDataLimitMinutes = item.IntValue;
                        break;
                    // Ids with no case, including any rule the server adds later, are ignored
                    // without error.
                    default:
                        break;
                }
            }

            return rules;
        }

        /// <summary>
        /// Mirrors one JSON record, with a slot for every value type; the mapping above picks the
        /// slot from the id alone, not from the type field.
        /// </summary>
        private class RuleRecord
        {
            public RuleRecord() { }

            [JsonProperty("id")]
            public string Id { get; set; }

            [JsonProperty("name")]
            public string Name { get; set; }

            [JsonProperty("description")]
            public string Description { get; set; }

            [JsonProperty("type")]
            public int Type { get; set; }

            /// <summary>
            /// A slot absent from the JSON keeps its default, so reading a slot the server left
            /// empty yields 0, false or null rather than an error.
            /// </summary>
            [JsonProperty("intValue")]
            public int IntValue { get; set; }

            [JsonProperty("longValue")]
            public long LongValue { get; set; }

            [JsonProperty("floatValue")]
            public float FloatValue { get; set; }

            [JsonProperty("stringValue")]
            public string StringValue { get; set; }

            [JsonProperty("boolValue")]
            public bool BoolValue { get; set; }

            /// <summary>
            /// Wraps the endpoint's top-level object, whose "items" array holds the records.
            /// </summary>
            public class Reply
            {
                public Reply() { }

                /// <summary>
                /// Stays null when the JSON has no "items" key, and getValuesFromService then
                /// returns null.
                /// </summary>
                [JsonProperty("items")]
                public List<Rules.RuleRecord> Items { get; set; }
            }
        }
    }
}
