/*
 * Measures the bytes this app's own UID has sent and received, splits each increase between a
 * Wi-Fi total and a mobile total according to the active network, and caps mobile use within a
 * time window taken from the database rules. Init must run once before Update or
 * HandleConnectionChange do anything; it loads persisted state and reads the current network. Each
 * Update takes the delta of the cumulative TrafficStats counter since baseTracker, credits it,
 * re-checks the cap (which can switch lock-screen ads off), saves everything to default shared
 * preferences and pushes text to UpdateUI. All mutable state is guarded by locker, which C# locks
 * let the same thread re-enter.
 */
using System;
using System.Security.Principal;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Preferences;
using ObdeTec.Data;
using Java.Net;

namespace ObdeTec.Android
{
    public class DataUsageTracker
    {
        /// <summary>
        /// Binary multiples used to turn byte counts into KB for the rules and metrics.
        /// </summary>
        const long OneKb = 1024;
        const long OneMb = OneKb * 1024;
        const long OneGb = OneMb * 1024;
        const long OneTb = OneGb * 1024;

        // NOTE: The only thing is bothering me is the initial base tracker is taken at the start of the day, and if the user rebooted,
        // some data could be counted during the phone off time, both on wifi and mobile. We could fix this by updating the base tracker
        // for the two different networks, but then I think we are getting too technical, almost by sneaky numbers fabrication, which might
        // annoy the user. I'll see if the user is happy or not before refactoring.
        private static volatile DataUsageTracker instance;
        /// <summary>
        /// Lazily creates the shared tracker with double-checked locking on syncRoot; the volatile
        /// field lets the unlocked first check see a fully published instance.
        /// </summary>
        public static DataUsageTracker Instance()
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new DataUsageTracker();
                    }
                }
            }

            return instance;
        }

        enum eConnection
        {
            Wifi,
            Mobile,
            None
        }

        /// <summary>
        /// Last cumulative byte count read from TrafficStats; each Update credits only the
        /// difference from it, so it must be re-based whenever the counter restarts.
        /// </summary>
        private long baseTracker;
        private long totalWifi;
        private long totalMobile;
        /// <summary>
        /// Network the next delta is credited to; bytes seen while None go to neither total.
        /// </summary>
        private eConnection connection = eConnection.None;
        /// <summary>
        /// True once mobile use reached the cap in the current window; stays true until the window
        /// resets or the KB limit becomes zero.
        /// </summary>
        private bool limited;
        /// <summary>
        /// UTC end of the current counting window; MinValue means none is set and is saved as zero.
        /// </summary>
        private DateTime dataLimitResetTime = DateTime.MinValue;
        /// <summary>
        /// Lets the cap-reached metric be recorded only once per window.
        /// </summary>
        private bool newLimit = true;

        private readonly string[] SizeSuffixes =
                   { "bytes", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
        static object syncRoot = new Object();
        static object locker = new Object();

        /// <summary>
        /// Receives the mobile total, Wi-Fi total, limit status and time-to-reset strings from
        /// Display; null means nothing is shown.
        /// </summary>
        public Action<string, string, string, string> UpdateUI;

        private bool initialised = false;

        public DataUsageTracker()
        {
        }

        public void Init()
        {
            if (!initialised)
            {
                // Set before HandleConnectionChange runs below, because that method returns early
                // while this flag is false.
                initialised = true;
                Rules rules = ObdeTecDatabase.Instance().GetRules();
                // Starts a fresh window from now; LoadState then replaces it if a reset time was
                // saved earlier.
                this.dataLimitResetTime = DateTime.UtcNow.AddMinutes(rules.MobileDataLimitMinutes);

                LoadState();
                HandleConnectionChange();
            }
        }

        // Called from event when the data has changed.
        public void Update()
        {
            if (!initialised) return;

            lock (locker)
            {
                // Example: baseTracker 10,000 and total 15,000 while on Mobile adds 5,000 bytes to
                // totalMobile.
                long total = GetTotalBytes();
                if (connection == eConnection.Wifi)
                    totalWifi += total - baseTracker;
                else if (connection == eConnection.Mobile)
                    totalMobile += total - baseTracker;
                // Advanced even on None so bytes from an unknown network are not credited later.
                baseTracker = total;

                CheckLimits();
                SaveState();
            }
            Display();
        }

        // Call this when wifi is enabled, disabled
        // To ensure we don't count toward the wrong total
        public void HandleConnectionChange()
        {
            if (!initialised) return;

            lock (locker)
            {
                // Update data counters first
                Update();

                // Update above books the bytes so far to the old network before the new one is
                // read; reversing the order would credit them to the new network.
                connection = ConnectedTo();
                CheckLimits();
                SaveState();
            }
        }

        public void HandleBootCompleted()
        {
            // re-calc totals from baseTracker = 0
            lock (locker)
            {
                // TrafficStats counters restart from zero after a reboot, so a zero base makes the
                // next Update credit everything counted since boot instead of a negative delta.
                baseTracker = 0;
                SaveState();
            }
        }

        public void Display()
        {
            if (UpdateUI != null)
            {
                Rules rules = ObdeTecDatabase.Instance().GetRules();
                string limits = rules.MobileDataLimitKB.ToString() + "/" + rules.MobileDataLimitMinutes.ToString();

                // Minutes left in the window, rounded to two decimals; shown only while limited.
                TimeSpan ts = dataLimitResetTime - DateTime.UtcNow;
                double minutesToReset = Math.Round(ts.TotalMinutes, 2);

                UpdateUI("Mobile : " + SizeSuffix(totalMobile), "Wifi : " + SizeSuffix(totalWifi),
                         limited ? "Limit Applied " + limits : "Unlimited " + limits,
                         limited ? "Reset in : " + minutesToReset.ToString() + "min" : string.Empty);
            }
        }

        /// <summary>
        /// Reads the active network from ConnectivityManager; any type other than Wifi or Mobile,
        /// or no connected network, yields None.
        /// </summary>
        eConnection ConnectedTo()
        {
            // NOTE: INITIAL CODE performed system operations inline. Just making sure we're not locking up the system here

            lock (locker)
            {
                ConnectivityManager cm =
                    (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
                NetworkInfo netInfo = cm.ActiveNetworkInfo;

                if (netInfo != null && netInfo.IsConnected)
                {
                    if (cm.ActiveNetworkInfo.Type == ConnectivityType.Wifi)
                        return eConnection.Wifi;
                    else if (cm.ActiveNetworkInfo.Type == ConnectivityType.Mobile)
                        return eConnection.Mobile;
                }
            }

            return eConnection.None;
        }

        long GetTotalBytes()
        {
            // Proper way to ensure we don't include tether/mobile spot
            PackageManager pm = Application.Context.ApplicationContext.PackageManager;
            // Uses this package's UID, so only this app's traffic counts, not other apps or
            // tethered devices.
            long received = TrafficStats.GetUidRxBytes(pm.GetApplicationInfo
                (Application.Context.ApplicationContext.PackageName,
                                                                              PackageInfoFlags.MetaData).Uid);
            long sent = TrafficStats.GetUidTxBytes(pm.GetApplicationInfo
                (Application.Context.ApplicationContext.PackageName,
                                                             PackageInfoFlags.MetaData).Uid);

            return received + sent;
        }

        void CheckLimits()
        {
            lock (locker)
            {
                Rules rules = ObdeTecDatabase.Instance().GetRules();
                if (!limited && rules.MobileDataLimitKB != 0)
                {
                    // Integer division drops partial KB: 1,535 bytes is 1 KB. Example: limit 500
                    // and 600 KB used sets limited; 400 KB leaves it false.
                    if (totalMobile / OneKb >= rules.MobileDataLimitKB)
                    {
                        // The cap metric carries mobile KB and the cap as a JSON string and is
                        // skipped if it was already sent this window.
                        if (newLimit)
                        {
                            double mobileKb = totalMobile / OneKb;
                            double wifiKb = totalWifi / OneKb;

                            ClientLog.Instance().RecordMetric(AppConstants.MetricDataCapReached,
                                                                 "{\"mobileKB\":\"" + mobileKb.ToString() + "\",\"capKB\":\"" + rules.MobileDataLimitKB.ToString() + "\"}",
                                                                  ObdeTec.Data.Metric.eFlags.Buddy |
                                                                  ObdeTec.Data.Metric.eFlags.Console);

                        }

                        limited = true;
                        newLimit = false;
                    }
                    else
                        limited = false;
                }
                // A zero KB limit means no cap, and also clears a cap set earlier.
                if (rules.MobileDataLimitKB == 0)
                    limited = false;

                // When the window ends, usage is reported if a window length is set, then both
                // totals, the cap and the one-shot metric flag restart for a new window from now.
                if (DateTime.UtcNow >= dataLimitResetTime)
                {
                    if (rules.MobileDataLimitMinutes != 0)
                    {
                        double mobileKb = totalMobile / OneKb;
                        double wifiKb = totalWifi / OneKb;
                        ClientLog.Instance().RecordMetric(AppConstants.MetricDataUsage,
                                                              "{\"mobileKB\":\"" + mobileKb.ToString() + "\"" +
                                                              ",\"wifiKB\":\"" + wifiKb.ToString() + "\"}",
                                                              ObdeTec.Data.Metric.eFlags.Buddy |
                                                              ObdeTec.Data.Metric.eFlags.Console);

                    }


                    dataLimitResetTime = DateTime.UtcNow.AddMinutes(rules.MobileDataLimitMinutes);
                    totalWifi = totalMobile = 0;
                    limited = false;
                    newLimit = true;
                }

                // Ads stay enabled on Wi-Fi even while the mobile cap applies; they are turned off
                // only when limited on mobile or with no network.
                if (limited && connection != eConnection.Wifi)
                {
                    // Unsubscribe to adview
                    LockScreenController.EnableAds(false);
                }
                else
                {
                    LockScreenController.EnableAds(true);
                }
            }
        }

        private string SizeSuffix(long value, int decimalPlaces = 2)
        {
            if (value < 0)
            {
                throw new ArgumentException("Bytes should not be negative", "value");
            }

            // Magnitude is the whole power of 1024: 1536 gives a log of about 1.06, so mag 1 and
            // 1.5 KB; zero gives negative infinity, clamped to 0, so 0 bytes.
            int mag = (int)Math.Max(0, Math.Log(value, 1024));
            var adjustedSize = Math.Round(value / Math.Pow(1024, mag), decimalPlaces);

            return string.Format("{0} {1}", adjustedSize, SizeSuffixes[mag]);
        }

        // So we can serialise these if we need to

        void SaveState()
        {
            // We use Android Preferences because it is very simple to programme???
            ISharedPreferences settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            ISharedPreferencesEditor editor = settings.Edit();

            editor.PutLong("baseTracker", baseTracker);
            editor.PutLong("totalWifi", totalWifi);
            editor.PutLong("totalMobile", totalMobile);

            // Zero stands for an unset reset time, matching the check in LoadState.
            long date = 0;
            if (!dataLimitResetTime.Equals(DateTime.MinValue))
            {
                try
                {
                    // Stored as UTC file time and read back with FromFileTimeUtc, so the window
                    // end stays comparable with DateTime.UtcNow after a reload.
                    date = dataLimitResetTime.ToFileTimeUtc();
                }
                catch (Exception)
                { }
            }
            editor.PutLong("dataLimitResetTime", date);
            editor.PutBoolean("limited", limited);
            editor.PutBoolean("newLimit", newLimit);

            // Commit writes all keys in one synchronous batch.
            editor.Commit();
        }

        void LoadState()
        {
            // We use Android Preferences because it is very simple to programme???
            ISharedPreferences settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);

            // Missing keys fall back to zero totals, not limited and a fresh metric flag.
            baseTracker = settings.GetLong("baseTracker", 0);
            totalWifi = settings.GetLong("totalWifi", 0);
            totalMobile = settings.GetLong("totalMobile", 0);

            long date = settings.GetLong("dataLimitResetTime", 0);
            // Zero keeps whatever reset time Init already set.
            if (date != 0)
            {
                try
                {
                    dataLimitResetTime = DateTime.FromFileTimeUtc(date);
                }
                catch (Exception)
                {
                    dataLimitResetTime = DateTime.MinValue;
                }
            }
            limited = settings.GetBoolean("limited", false);
            newLimit = settings.GetBoolean("newLimit", true);
        }
    }
}
