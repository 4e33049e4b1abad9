/*
 * HTTP header names that the request handlers attach to outgoing calls.
 */
namespace BririNix.Constants
{
    static public class Headers
    {
        static public readonly string APPLICATION_ID_KEY = "X-ZUMO-APPLICATION";
        static public readonly string APPLICATION_INSTALLATION_KEY = "X-ZUMO-INSTALLATION-ID";
        static public readonly string APPLICATION_SECURITY_CODE_KEY = "X-AppSecretCode";
        static public readonly string APPLICATION_PHONE_NUMBER_KEY = "X-PhoneNumber";
        static public readonly string APPLICATION_TIMESTAMP_KEY = "X-Local-Client-TS";
        /// <summary>
        /// This is the standard Authorization header, and AuthorizationRequestMessageHandler fills
        /// it with a "Basic ..." value.
        /// </summary>
        static public readonly string APPLICATION_AUTHORIZATION_KEY = "Authorization";
        static public readonly string APPLICATION_VERSION = "X-AppVersion";
    }
}
