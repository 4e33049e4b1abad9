/*
 * Holds the GCM client id key name and sender id as string constants.
 */
namespace ObdeTec.Android
{
    public static class GcmHelper
    {
        // SETTINGS

        public const string GCM_CLIENT_ID = "GcmClientId";
        public const string GCM_SENDER_ID = "YOUR_GCM_SENDER_ID";
    }
}
