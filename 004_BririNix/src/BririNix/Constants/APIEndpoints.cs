/*
 * Relative API paths, with no host, for every server resource the client calls. Entries with {0}
 * or {1} are templates filled by string.Format; for example, CustomerDetails.Save formats
 * Messages_CustomerDetails with a user id. Get and Patch entries often share one path, so only the
 * HTTP method tells those calls apart.
 */
namespace BririNix.Constants
{
    static public class ApiEndpoints
    {
        static public readonly string Rules_Get = "/api/rule/all";

        static public readonly string Profile_Get = "/api/profile";
        static public readonly string Profile_Patch = "/api/profile";

        static public readonly string ServerTime_Get = "/api/time";

        static public readonly string SavingRecord_Get = "/api/record";
        /// <summary>
        /// A year-specific path: {0} is the year, and SavingRecord_Year_Patch uses the same shape.
        /// </summary>
        static public readonly string SavingRecord_Year_Get = "/api/record/{0}";
        static public readonly string SavingRecord_All_Get = "/api/record/all";
        static public readonly string SavingRecord_Year_Patch = "/api/record/{0}";

        static public readonly string SavingRecordByYear_Get = "/api/recordByYear";
        static public readonly string SavingRecordByYear_Year_Get = "/api/recordByYear/{0}";
        static public readonly string SavingRecordByYear_All_Get = "/api/recordByYear/all";
        static public readonly string SavingRecordByYear_Year_Patch = "/api/recordByYear/{0}";

        static public readonly string Amount_GetLatest = "/api/amounts/latest";
        /// <summary>
        /// {0} is the amount key that the TS part of the name refers to, and it is shared with
        /// Amount_TS_Patch.
        /// </summary>
        static public readonly string Amount_TS_Get = "/api/amounts/{0}";
        static public readonly string Amount_TS_Patch = "/api/amounts/{0}";
        static public readonly string Amount_All_Get = "/api/amounts/all";

        static public readonly string Adverts_State_Get = "/api/adverts/{0}";

        static public readonly string Limit_Get = "/api/limit";
        static public readonly string Limit_Patch = "/api/limit";

        static public readonly string RandomPin_GetPin = "/api/pin";

        static public readonly string ImpressionHistory_All_Get = "/api/impressionHistory/all";
        static public readonly string ImpressionHistory_Get = "/api/impressionHistory/{0}";
        static public readonly string ImpressionHistory_Patch = "/api/impressionHistory/{0}";

        static public readonly string UserContactRequest_Get = "/api/usercontactrequest";
        static public readonly string UserContactRequest_Patch = "/api/usercontactrequest/{0}";

        /// <summary>
        /// Get and GetAny differ only in path segment, and each takes one {0} argument.
        /// </summary>
        static public readonly string NumberMigrate_Get = "/api/numberMigrate/get/{0}";
        static public readonly string NumberMigrate_GetAny = "/api/numberMigrate/getany/{0}";
        static public readonly string NumberMigrate_Patch = "/api/numberMigrate/{0}";
        static public readonly string NumberMigrate_MigrateNumber = "/api/numberMigrate/migratenumber/{0}";

        static public readonly string Messages_RegisterProfile = "/api/v1/users";
        /// <summary>
        /// {1} sits directly after "messages" with no separator, so the caller's value is appended
        /// verbatim. An empty string yields "/api/v1/users/{id}/messages".
        /// </summary>
        static public readonly string Messages_GetMessages = "/api/v1/users/{0}/messages{1}";
        static public readonly string Messages_DeleteCard = "/api/v1/users/{0}/cards/{1}";
        /// <summary>
        /// {0} is the user id and {1} the offer id, which is the same two-argument shape as
        /// Messages_DeleteCard and Messages_PushRegistration.
        /// </summary>
        static public readonly string Messages_EnrollInOffer = "/api/v1/users/{0}/cardlinkedoffers/{1}";
        static public readonly string Messages_CustomerDetails = "/api/v1/customers/{0}/details";

        static public readonly string Events = "/api/events"; 

        static public readonly string Messages_PushRegistration = "/api/v1/users/{0}/pushnotifications/{1}";
    }
}
