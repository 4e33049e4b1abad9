/*
 * Holds the app's fixed settings: backend URLs and application ID, service keys, a metrics
 * endpoint with its API key, Buddy app credentials and a security code.
 */
namespace ObdeTec
{
    public static class BuildConfig
    {
        public const string APPLICATION_URL = "https://mobile-backend.example";
        public const string APPLICATION_INSTALLATION = "https://mobile-backend.example";
        public const string APPLICATION_ID = "YOUR_APPLICATION_ID";

        /// <summary>
        /// Static readonly fields are read at run time, whereas the const values are copied into
        /// any assembly that uses them, so changing a const needs those callers rebuilt.
        /// </summary>
        public static readonly string PollFishKey = "YOUR_POLLFISH_KEY";
        public static readonly string AOLAppKey = "YOUR_AOL_APP_KEY";

        //Metric
        public const string APPLICATION_METRIC_URL = "https://metrics-service.example/v1/events";
        public const string APPLICATION_METRIC_API_KEY = "YOUR_METRIC_API_KEY";

        public static readonly string BuddyAppId = "YOUR_BUDDY_APP_ID";
        public static readonly string BuddyAppKey = "YOUR_BUDDY_APP_KEY";

        public const string APPLICATION_SECURITY_CODE = "YOUR_APPLICATION_SECURITY_CODE";
    }
}
