/*
 * Pushes locally changed data (profile, amounts, limits, impression histories, metrics and
 * metadata) to remote services, and pulls subscription state and terms-and-conditions rules back
 * into the local database. Setup must run first so that BririNix.Service.Instance is initialized
 * before any BririNix Get or Save call. Most send methods follow one pattern: read dirty records
 * from ObdeTecDatabase, fetch the matching cloud record, merge local values into it with Get(ref
 * ...), save it, and clear the local dirty flag only after a successful save. Metrics go a
 * separate way, posted in batches through pelsarel.Metric. Every method after Setup catches all
 * exceptions instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObdeTec.Data;

namespace ObdeTec
{
    /// <summary>
    /// Apart from an empty constructor it has only static methods and keeps no fields, so each call
    /// fetches ObdeTecDatabase.Instance() afresh.
    /// </summary>
    public class AzureHelper
    {
        #region Setup

        public AzureHelper()
        {
            ;
        }

        /// <summary>
        /// Builds the client identity from App.PhoneNumber and a string of os, a space and
        /// App.AppVersion. When deInit is true the running service is de-initialized before
        /// Initialize is called again. Unlike the other methods, Setup has no try/catch, so any
        /// exception reaches the caller.
        /// </summary>
        public static void Setup(string os, bool deInit = false)
        {
            if (deInit)
                BririNix.Service.Instance.DeInitialize();
            BririNix.Service.Instance.Initialize(
                App.PhoneNumber,
                os + " " + App.AppVersion,
                Environment.GetEnvironmentVariable("OBDETEC_SERVICE_URL") ?? "https://mobile-service.example",
                "YOUR_APPLICATION_KEY",
                Utils.Caesar(
                    "YOUR_ENCODED_MASTER_KEY",
                    -17)
                );
        }

        #endregion // Setup


        #region Send to Azure

        /// <summary>
        /// Sends the profile.
        /// </summary>
        /// <returns>void</returns>
        public static async Task SendProfile()
        {
            try
            {
                Data.Profile localProfile = ObdeTecDatabase.Instance().GetProfileIfDirty();
                // A null from GetProfileIfDirty means there are no local changes, so no network
                // call is made.
                if (localProfile != null)
                {
                    // Get the profile from the cloud
                    BririNix.Profile cloudProfile = await BririNix.Profile.Get();
                    if (cloudProfile != null)
                    {
                        // Merge the local into the cloud
                        localProfile.Get(ref cloudProfile);
                        // The dirty flag is cleared only after Save reports success. A failed save
                        // leaves the profile dirty, so the next call sends it again.
                        bool success = await cloudProfile.Save();
                        if (success)
                        {
                            ObdeTecDatabase.Instance().ClearDirtyProfile(localProfile);
                            App.LogMessage("BackgroundTask", "SendProfile() OK");
                        }
                        else
                        {
                            // FAIL. LOG
                            App.LogMessage("BackgroundTask", "Failed to update profile", true);
                        }
                    }
                    else
                    {
                        // FAIL. LOG
                        App.LogMessage("BackgroundTask", "Failed to get profile from server", true);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the whole upload and is logged, and no dirty flag is cleared.
                App.LogMessage("BackgroundTask", "SendProfile() failed: " + e.Message, true);
            }
        }


        /// <summary>
        /// Sends the amounts.
        /// </summary>
        /// <returns>void</returns>
        public static async Task SendAmounts()
        {
            try
            {
                List<Data.Amount> lstAmounts = ObdeTecDatabase.Instance().GetAmountsIfDirty();
                // An empty list just skips the loop; only null is checked here.
                if (lstAmounts != null)
                {
                    foreach (Data.Amount localAmount in lstAmounts)
                    {
                        // Dirty amounts are fetched and saved one at a time, keyed by their
                        // earnings end date. If one amount fails, the rest are still tried.
                        {
                            // Get the Amount from the cloud
                            BririNix.Amount cloudAmount = await BririNix.Amount.Get(localAmount.EarningsEndDate);
                            if (cloudAmount != null)
                            {
                                // Merge the local into the cloud
                                localAmount.Get(ref cloudAmount);
                                bool success = await cloudAmount.Save();
                                if (success)
                                {
                                    // Only this amount's dirty flag is cleared. Amounts whose save
                                    // failed stay dirty for the next run.
                                    ObdeTecDatabase.Instance().ClearDirtyAmount(localAmount);
                                    App.LogMessage("BackgroundTask", "SendAmounts(" + localAmount.EarningsEndDate + ") OK");
                                }
                                else
                                {
                                    // FAIL. LOG
                                    App.LogMessage("BackgroundTask", "Failed to update Amount for " + localAmount.EarningsEndDate, true);
                                }
                            }
                            else
                            {
                                // FAIL. LOG
                                App.LogMessage("BackgroundTask", "Failed to get Amount from server for " + localAmount.EarningsEndDate, true);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Unlike SendProfile, an exception here ends the loop without logging, and the
                // amounts after the failing one are not tried.
                ;
            }
        }


        /// <summary>
        /// Sends the metrics.
        /// </summary>
        /// <returns>void</returns>
        public static async Task SendMetrics()
        {
            try
            {
                List<Data.Metric> metricsAzure = ObdeTecDatabase.Instance().GetMetrics();
                // A null or empty list is logged as a non-error message and nothing is posted.
                if (metricsAzure != null && metricsAzure.Count > 0)
                {
                    // Try to send them all to azure.
                    // If there are too many then just send N at a time until they're all sent.

                    int count = metricsAzure.Count;
                    // The batch size caps how many events go into one pelsarel.Metric post.
                    const int MAX_AZURE_TABLE_RECORDS = 400; // realistically more like 1000 but why take chances?  Throttling changes can cause future problems.

                    bool fSend = true;
                    while (fSend)
                    {
                        // count holds how many metrics are still unsent, so Count - count is the
                        // start of the next batch. With 950 metrics: idx 0 take 400, then idx 400
                        // take 400, then idx 800 take 150, leaving count at 0.
                        int idx = metricsAzure.Count - count;
                        int iCount = Math.Min(MAX_AZURE_TABLE_RECORDS, count);

                        List<Data.Metric> subSet = metricsAzure.GetRange(idx, iCount);
                        bool response = await SendMetricsToAzure(subSet);
                        // The first failed batch stops the loop. Batches already posted stay sent,
                        // and later batches wait for the next call.
                        if (response == false)
                        {
                            // If one train derails, they all derail.
                            fSend = false;
                            App.LogMessage("BackgroundTask", "Failed to save the Metric.", true);
                            break;
                        }

                        count -= iCount;
                        if (count <= 0)
                            fSend = false;
                    }
                }
                else
                {
                    // FAIL. LOG
                    App.LogMessage("BackgroundTask", "No Metrics to send.", false);
                }
            }
            catch (Exception)
            {
                ;
            }
        }


        /// <summary>
        /// Send them to the Azure server.
        /// </summary>
        /// <param name="metricsAzure">Metrics azure.</param>
        /// <returns>The metric sent to azure.</returns>
        private static async Task<bool> SendMetricsToAzure(List<Data.Metric> metricsAzure)
        {
            // Settings come from ShopAndSaveDatabase, not ObdeTecDatabase. Without a non-empty
            // UserUuid nothing is posted and false is returned, which makes SendMetrics stop and
            // log a failure.
            ShopAndSave.Settings settings = ShopAndSaveDatabase.Instance().GetSettings();
            if (settings != null && settings.UserUuid != null && settings.UserUuid.Length > 0)
            {
                var metric = new pelsarel.Metric(); 

                metric.UserUid = settings.UserUuid;
                // All items of the batch become events of one metric object sharing the same
                // UserUid, each keeping its own Key, Data and Date.
                foreach (Data.Metric item in metricsAzure)
                    metric.Events.Add(new pelsarel.Metric.EventItem { Event = item.Key, Data = item.Data, Timestamp = item.Date });

                // The same ?? rule as in Setup applies: only an unset variable falls back to the
                // default URL.
                var result = await metric.PostAsync(Environment.GetEnvironmentVariable("OBDETEC_METRICS_URL") ?? "https://analytics.example/v1/events", "YOUR_ANALYTICS_API_KEY");
                if (result)
                {
                    foreach (Data.Metric sentMetric in metricsAzure)
                    {
                        // Flags is a bit set, and only the DIRTY bit is removed. A metric whose
                        // only flag was DIRTY becomes NONE and is deleted by ID. A metric that
                        // still carries another flag stays in the database, and its Flags value is
                        // not saved here.
                        sentMetric.Flags &= ~Data.Metric.eFlags.DIRTY;

                        if (sentMetric.Flags == Data.Metric.eFlags.NONE)
                            ObdeTecDatabase.Instance().DeleteMetric(sentMetric.ID);
                    }

                    return true;
                }
            }
            // Reached both when the user id is missing and when PostAsync returns false.
            return false;
        }


        /// <summary>
        /// Sends the meta data.
        /// </summary>
        /// <returns>void</returns>
        public static async Task SendMetaData()
        {
            try
            {
                List<Data.MetaData> metaDatasAzure = ObdeTecDatabase.Instance().GetMetaData();
                // Records are read with GetMetaData rather than an IfDirty query, and nothing here
                // clears or marks a record after it is saved.
                if (metaDatasAzure != null)
                {
                    foreach (Data.MetaData metaData in metaDatasAzure)
                    {
                        // Save directly to the cloud. No need to merge.
                        string azureItem = Newtonsoft.Json.JsonConvert.SerializeObject(new { Key = metaData.Key, Data = metaData.Data, Date = metaData.Date.ToString() });

                        bool success = await BririNix.MetaData.Save(azureItem);
                        // A failed save is not logged. The loop simply moves on to the next entry.
                        if (success)
                        {
                            App.LogMessage("BackgroundTask", "SendMeta(" + metaData.Key + ") OK");
                        }
                    }
                }
            }
            catch (Exception)
            {
                ;
            }
        }

        #endregion // Send to Azure


        #region Get Subscription State

        /// <summary>
        /// Returns true only when the cloud profile was fetched and the local profile was saved. A
        /// null cloud profile or any exception gives false.
        /// </summary>
        public static async Task<bool> UpdateSubscriptionStateInProfile()
        {
            try
            {
                // Get the profile from the cloud....Subscription State is the ONLY thing we are extracting this time.
                BririNix.Profile cloudProfile = await BririNix.Profile.Get();
                if (cloudProfile != null)
                {
                    Data.Profile myLocalProfile = ObdeTecDatabase.Instance().GetProfile();
                    // Only SubscriberState is copied from the cloud. Every other local profile
                    // field is kept.
                    myLocalProfile.SubscriberState = cloudProfile.SubscriberState;
                    // If the user is no longer subscribed, they must accept the new terms when they subscribe again.
                    if (cloudProfile.SubscriberState == BririNix.Profile.SUBSCRIBER_PRE_PAID)
                    {
                        // Zeroing both fields clears any earlier acceptance of the terms for a
                        // pre-paid subscriber.
                        myLocalProfile.TCAcceptedVersion = 0;
                        myLocalProfile.TCAcceptedDate = 0;
                    }
                    ObdeTecDatabase.Instance().SaveProfile(myLocalProfile, false);
                    return true;
                }
            }
            catch (Exception)
            {
                ;
            }
            return false;
        }

        #endregion // Get Subscription State


        #region TermsAndConditions

        /// <summary>
        /// Returns the local rules after the cloud values are merged in and saved. Null means
        /// failure, or a cloud reply with TCVersion 0.
        /// </summary>
        public static async Task<Data.Rules> GetRulesFromServer()
        {
            try
            {
                // Get the rules from the cloud
                BririNix.Rules cloudRules = await BririNix.Rules.Get();
                // A TCVersion of 0 counts as no usable rules, so the local rules are left
                // untouched.
                if (cloudRules != null && cloudRules.TCVersion != 0)
                {
                    // Merge the cloud into the local.
                    Data.Rules localRules = ObdeTecDatabase.Instance().GetRules();
                    // The direction here is the reverse of the send methods: cloud values are set
                    // into the local object.
                    localRules.Set(cloudRules);
                    ObdeTecDatabase.Instance().SaveRules(localRules);
                    return localRules;
                }
            }
            catch (Exception e)
            {
                // Unlike most send methods, this one logs the exception message before returning
                // null.
                App.LogMessage("ClientLog:GetRulesFromServer", e.Message, true);
            }
            return null;
        }


        #endregion // TermsAndConditions

        #region CustomerLoyalty

        /// <summary>
        /// Creates the customer profile.
        /// </summary>
        /// <returns>void</returns>
        public static async Task<bool> CreateCustomerProfile()
        {
            try
            {
                // The work is done by MessageController. This wrapper only turns an exception into
                // a logged false.
                return await MessageController.Instance().CreateCustomerProfile();
            }
            catch (Exception e)
            {
                App.LogMessage("ClientLog", e.Message, true);
            }
            return false;
        }

        #endregion // CustomerLoyalty

        #region Limits

        public static async Task SendLimits()
        {
            try
            {
                // Follows the same fetch, merge, save and clear-on-success steps as SendProfile
                // for the single limits record.
                Data.Limit localLimits = ObdeTecDatabase.Instance().GetLimitsIfDirty();
                if (localLimits != null)
                {
                    // Get the Limit from the cloud
                    BririNix.Limit cloudLimits = await BririNix.Limit.Get();
                    if (cloudLimits != null)
                    {
                        // Merge the local into the cloud
                        localLimits.Get(ref cloudLimits);
                        bool success = await cloudLimits.Save();
                        if (success)
                        {
                            ObdeTecDatabase.Instance().ClearDirtyLimits(localLimits);
                            App.LogMessage("BackgroundTask", "SendLimits() OK");
                        }
                        else
                        {
                            // FAIL. LOG
                            App.LogMessage("BackgroundTask", "Failed to update limits", true);
                        }
                    }
                    else
                    {
                        // FAIL. LOG
                        App.LogMessage("BackgroundTask", "Failed to get limits from server", true);
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions end the method without logging, and the limits stay dirty.
                ;
            }
        }

        #endregion

        #region Impression History
        public static async Task SendImpressionHistory()
        {
            try
            {
                // Each dirty impression is handled on its own, so one failure leaves the others to
                // be tried.
                List<Data.ImpressionHistory> lstLocalImpressions = ObdeTecDatabase.Instance().GetImpressionHistoryIfDirty();
                if (lstLocalImpressions != null)
                {
                    foreach (Data.ImpressionHistory localImpression in lstLocalImpressions)
                    {
                        // The cloud record of each dirty impression is looked up by its Date.
                        {
                            // Get the Impression from the cloud
                            BririNix.ImpressionHistory cloudImpression = await BririNix.ImpressionHistory.Get(localImpression.Date);
                            if (cloudImpression != null)
                            {
                                // Merge the local into the cloud
                                localImpression.Get(ref cloudImpression);
                                bool success = await cloudImpression.Save();
                                if (success)
                                {
                                    // Only an impression whose save succeeded has its dirty flag
                                    // cleared.
                                    ObdeTecDatabase.Instance().ClearDirtyImpressionHistory(localImpression);
                                    App.LogMessage("BackgroundTask", "SendImpression(\"" + localImpression.Date + "\") OK");
                                }
                                else
                                {
                                    // FAIL. LOG
                                    App.LogMessage("BackgroundTask", "Failed to update Impression for " + "\"" + localImpression.Date + "\" - " + localImpression.ImpressionCount, true);
                                }
                            }
                            else
                            {
                                // FAIL. LOG
                                App.LogMessage("BackgroundTask", "Failed to get Amount from server for " + "\"" + localImpression.Date + "\" - " + localImpression.ImpressionCount, true);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // An exception stops the loop silently. Impressions not yet reached stay dirty for
                // the next call.
                ;
            }
        }
        #endregion
    }
}
