/*
 * String keys for rule entries, presumably looked up among what Rules_Get returns. Because they
 * are const, their values are compiled into every caller, so changing one means rebuilding the
 * code that uses it. A lookup uses the string value, not the identifier. SurveyAdjuster's value is
 * cased differently from its name, and any lookup must match that value as written.
 */
namespace BririNix.Constants
{
    static public class Rules
    {
        public const string SwipeGoal = "SwipeGoal";
        public const string LockScreenCredit = "LockScreenCredit";
        public const string VideoCredit = "VideoCredit";
        public const string SurveyAdjuster = "SurveyADjuster";
        public const string RatioJALVARIAAds = "RatioJALVARIAAds";
        public const string RatioAOLContent = "RatioAOLContent";
        public const string RatioAOLAds = "RatioAOLAds";
        public const string TCVersion = "TCVersion";
        public const string PollFishTCVersion = "PollFishTCVersion";
        public const string Function = "Function";
        public const string SwipesPerSwipeMinutes = "SwipesPerSwipeMinutes";
        public const string SwipeMinutes = "SwipeMinutes";
        public const string VideosPerVideoMinutes = "VideosPerVideoMinutes";
        public const string VideoMinutes = "VideoMinutes";
        public const string ImpressionsPerImpressionDays = "ImpressionsPerImpressionDays";
        public const string ImpressionDays = "ImpressionDays";
        public const string AndroidClientVersion = "AndroidClientVersion";
        public const string AOLLockScreenConfig = "AOLLockScreenConfig";
        public const string AdaptTvConfig = "AdaptTvConfig";
        public const string RatioSponsorAds = "RatioSponsorAds";
        public const string LocationReportingModeEnabled = "LocationReportingModeEnabled";
        public const string AdCachingEnabled = "AdCachingEnabled";
        public const string MobileDataLimitKB = "MobileDataLimitKB";
        public const string MobileDataLimitMinutes = "MobileDataLimitMinutes";
    }
}
