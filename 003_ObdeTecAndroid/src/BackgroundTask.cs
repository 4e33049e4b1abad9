/*
 * Runs the app's periodic background work as an Android service. Intents, database change events
 * and timers set bits in a shared flag set, and RunTask clears them in a fixed order: reschedule
 * the wake-up alarm, run the reminder, check that terms were accepted, register for GCM, refresh
 * the subscription state, check earnings end, fetch messages, download rules, handle a number
 * migration, and upload data. The pushingDataToServer field keeps a second run from starting while
 * one is in progress. Each run sets an alarm to BackgroundTaskServiceStarterReceiver, whose delay
 * comes from GetTimeout and shrinks as the earnings end date gets close.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database.Sqlite;
using Android.Gms.Ads.Identifier;
using Android.OS;
using Android.Preferences;
using Android.Telephony;
using Android.Util;
using ObdeTec;
using ObdeTec.Data;
using pelsarel;
using Java.Util;
using Encoding = System.Text.Encoding;
using Amount = ObdeTec.Data.Amount;
using Profile = ObdeTec.Data.Profile;
using BririNix;
using ObdeTec.Messaging;

namespace ObdeTec.Android
{
    [Service(Exported = false)]
    public class BackgroundTask : global::Android.App.Service
    {
        /// <summary>
        /// Each value is a distinct power of two, so several pending actions can be ORed into one
        /// field and tested or cleared one at a time.
        /// </summary>
        [Flags]
        public enum ActionFlags
        {
            None = 0,
            CheckEarnsEnd = 1,
            UploadData = 2,
            DownloadData = 4,
            FetchMessages = 8,
            CheckPatchDB = 16,
            RegisterGcm = 32
        }

        /// <summary>
        /// Every Reschedule call uses this request code with UpdateCurrent, so it matches the same
        /// PendingIntent and replaces the previous alarm instead of adding another.
        /// </summary>
        const int BACKGROUNDTASK_SCHEDULE_REQUEST_CODE = 62525;
		/// <summary>
		/// These action strings are sent through StartService and matched in OnStartCommand's
		/// switch.
		/// </summary>
		public const string ActionCheckEarningEnd = "CheckEarningEnd";
		public const string ActionDataChanged = "DataChanged";
        public const string ActionGetMessages = "GetMessages";
        public const string ActionAll = "ActionAll";
        public const string ActionPackageUpdated = "ActionPackageUpdated";

		/// <summary>
		/// The lock is static, so it is shared by all instances; it guards the read-modify-write
		/// updates of actionFlags in AddFlag and RemoveFlag.
		/// </summary>
		public static object flagsLocker = new object();
		/// <summary>
		/// Set in OnCreate and cleared in OnDestroy.
		/// </summary>
		public static bool isRunning = false;
        private TimeChangeReceiver timeChangeReceiver;
        private Reminder reminder = new Reminder();
        private DateTime dailyTaskTime;   // once a day fetch rules and check earnings end
        private DateTime getMessagesTaskTime;   // once per 12 hours fetch messages
		/// <summary>
		/// Volatile because the main thread sets bits while the background RunTask reads them;
		/// RunTask tests bits without taking the lock.
		/// </summary>
		private volatile ActionFlags actionFlags;
        /// <summary>
        /// Message categories that were requested but not yet fetched, accumulated with OR until a
        /// successful fetch clears them.
        /// </summary>
        private volatile uint messageCategories = 0;
        /// <summary>
        /// Seconds until the next alarm, as returned by GetTimeout for the current run.
        /// </summary>
        private int timeout;
        /// <summary>
        /// True from the moment OnStartCommand launches RunTask until that run ends.
        /// </summary>
        private volatile bool pushingDataToServer = false;
        ScreenOffReceiver screenOnOffReceiver;

        /// <summary>
        /// Both task times start at now, so the first run fetches messages and downloads rules.
        /// Every action except CheckPatchDB is queued.
        /// </summary>
        public BackgroundTask()
        {
            ObdeTecApplication.Instance();

            dailyTaskTime = getMessagesTaskTime = Utils.TimeNow();
            AddFlag(ActionFlags.CheckEarnsEnd | ActionFlags.UploadData | ActionFlags.DownloadData | ActionFlags.FetchMessages);
            AddFlag(BackgroundTask.ActionFlags.RegisterGcm);
        }

        public static void StopService(Context context)
        {
            var intent = new Intent(context, typeof(BackgroundTask));
            context.StopService(intent);
        }

        /// <summary>
        /// With a null action the intent has none, so OnStartCommand's switch matches nothing and
        /// the call only starts a run.
        /// </summary>
        public static void StartService(Context context, String action = null)
        {
            var intent = new Intent(context, typeof(BackgroundTask));

            if (action != null)
            {
                intent.SetAction(action);
            }

            context.StartService(intent);
        }

        /// <summary>
        /// Turns the intent's action into pending flags, then starts RunTask unless one is already
        /// running. Returning Sticky lets the system restart the service after it is killed, in
        /// which case the intent is null and only the flags already set are processed.
        /// </summary>
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            Log.Info("BackgroundTask", "BackgroundTask Service Started");

            // Without a phone number no work is queued or run, but the service stays sticky.
            if (ObdeTec.App.PhoneNumber == 0)
            {
                return StartCommandResult.Sticky;
            }

            if (intent != null)
            {
                switch (intent.Action)
                {
                    case ActionDataChanged:
                        DataChanged();
                        break;
                    case ActionCheckEarningEnd:
                        AddFlag(BackgroundTask.ActionFlags.CheckEarnsEnd);
                        break;
                    case ActionGetMessages:
                        // A missing extra defaults to CategoryAllNoAffiliateOffers. The long is
                        // cast to uint, so only its low 32 bits are kept, and they are ORed with
                        // categories still pending.
                        messageCategories |= (uint)intent.GetLongExtra("categories", pelsarel.Messages.CategoryAllNoAffiliateOffers);
                        AddFlag(BackgroundTask.ActionFlags.FetchMessages);
                        break;
                    case ActionAll:
                        AddFlag(BackgroundTask.ActionFlags.CheckEarnsEnd | BackgroundTask.ActionFlags.UploadData | BackgroundTask.ActionFlags.DownloadData | BackgroundTask.ActionFlags.FetchMessages);
                        break;
                    case ActionPackageUpdated:
                        // This action sets no flag, but it still reaches the run check below.
                        ObdeTecApplication.Instance().LockScreenOn(global::Android.App.Application.Context);
                        break;
                }
            }

            // The field is set before the task starts, so a second OnStartCommand arriving during
            // the run only adds flags. RunTask clears the field when it finishes.
            if (!pushingDataToServer)
            {
                pushingDataToServer = true;

                // The task is not awaited; RunTask catches its own exceptions and clears
                // pushingDataToServer itself.
                Task.Factory.StartNew(async () => await RunTask());
            }

            return StartCommandResult.Sticky;
        }

		public override void OnCreate()
        {
            base.OnCreate();
            // Any database change marks data for upload. The handler is removed again in
            // OnDestroy.
            ObdeTecDatabase.Instance().PushChangedObservers += DataChanged;

			// The receivers are registered only once per service instance; TIME_TICK is delivered
			// every minute while registered.
			if (timeChangeReceiver == null)
			{
				timeChangeReceiver = new TimeChangeReceiver();
                var filter = new IntentFilter();
                filter.AddAction("android.intent.action.TIME_TICK");
                filter.AddAction("android.intent.action.DATE_CHANGED");
                filter.AddAction(Intent.ActionTimeChanged);
				RegisterReceiver(timeChangeReceiver, filter);
			}

            if (screenOnOffReceiver == null)
            {
                var screenOnOffFilter = new IntentFilter();
                screenOnOffFilter.AddAction(Intent.ActionScreenOff);
                screenOnOffFilter.AddAction(Intent.ActionScreenOn);
                screenOnOffReceiver = new ScreenOffReceiver();
                RegisterReceiver(screenOnOffReceiver, screenOnOffFilter);
            }

            isRunning = true;
		}

		/// <summary>
		/// Undoes everything OnCreate registered, so the receivers and the database handler do not
		/// outlive the service.
		/// </summary>
		public override void OnDestroy()
		{
            Log.Debug("BackgroundTask", "Service Stopped");
            ObdeTecDatabase.Instance().PushChangedObservers -= DataChanged;

			if (timeChangeReceiver != null)
			{
				UnregisterReceiver(timeChangeReceiver);
				timeChangeReceiver = null;
			}

            if (screenOnOffReceiver != null)
            {
                UnregisterReceiver(screenOnOffReceiver);
                screenOnOffReceiver = null;
            }

            isRunning = false;

			base.OnDestroy();
		}

        /// <summary>
        /// The service cannot be bound; it is driven only through StartService intents.
        /// </summary>
        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        /// <summary>
        /// ORing under the lock keeps a bit set by the main thread from being lost when the task
        /// clears another bit at the same moment.
        /// </summary>
        void AddFlag(ActionFlags flag)
        {
            lock (flagsLocker)
            {
                actionFlags |= flag;
            }
        }

        void RemoveFlag(ActionFlags flag)
        {
            lock (flagsLocker)
            {
                this.actionFlags &= ~flag;
            }
        }

        /// <summary>
        /// Sets a one-shot RTC wake-up alarm for the given number of seconds from now; when it
        /// fires, it broadcasts to the starter receiver. Because each call replaces the previous
        /// alarm, the last call in a run wins, so the 86400 in RunTask's terms branch overrides the
        /// earlier timeout.
        /// </summary>
        void Reschedule(int seconds)
        {
            var alarmMgr = (AlarmManager)global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.AlarmService);

            var restartIntent = new Intent(global::Android.App.Application.Context, typeof(BackgroundTaskServiceStarterReceiver));
            var restartPendingIntent = PendingIntent.GetBroadcast(global::Android.App.Application.Context, BACKGROUNDTASK_SCHEDULE_REQUEST_CODE, restartIntent, PendingIntentFlags.UpdateCurrent);

            var alarmTime = Calendar.Instance;
            alarmTime.Add(CalendarField.Second, seconds);

            alarmMgr.Set(AlarmType.RtcWakeup, alarmTime.TimeInMillis, restartPendingIntent);
        }

        private async Task RunTask()
        {
            Log.Info("BackgroundTask", "RunTask()");

            try
            {
                Log.Debug("BackgroundTask", "Process Request");
                // The alarm is set before any server work, so the next run is scheduled even if a
                // later step throws.
                timeout = await GetTimeout();
                Reschedule(timeout);

                // check reminder
                reminder.Handler();

                var profile = ObdeTecDatabase.Instance().GetProfile();

                // With no accepted terms version, no server work runs. The early return skips the
                // cleanup at the end of the method, so the running flag is cleared here, and the
                // next run is pushed to one day later.
                if (profile.TCAcceptedVersion == 0)
                {
                    pushingDataToServer = false;
                    Reschedule(86400);
                    return;
                }

                // The flag is cleared before the registration service starts, so registration is
                // requested once per service instance unless the flag is set again.
                if (0 != (actionFlags & BackgroundTask.ActionFlags.RegisterGcm))
                {
                    RemoveFlag(BackgroundTask.ActionFlags.RegisterGcm);
                    Intent intent = new Intent(global::Android.App.Application.Context, typeof(RegistrationGcmIntentService));
                    global::Android.App.Application.Context.StartService(intent);
                }

                if (profile.SubscriberState == 0)
                {
                    await AzureHelper.UpdateSubscriptionStateInProfile();
                }

                // GetTimeout returns 30 only when the earnings end is at most five minutes away by
                // server time, so the earnings-end check then runs on every 30-second pass.
                if (this.timeout <= 30)
                {
                    AddFlag(ActionFlags.CheckEarnsEnd);
                }

                // run messages
                if (Utils.TimeNow() >= this.getMessagesTaskTime)
                {
                    // Either the 12-hour interval after a successful fetch or the 5-minute retry
                    // after a failed one has passed.
                    AddFlag(ActionFlags.FetchMessages);
                    messageCategories |= pelsarel.Messages.CategoryAllNoAffiliateOffers;
                }

                // run daily
                if (Utils.TimeNow() >= this.dailyTaskTime)
                {
                    // The next daily run comes 24 hours after this run, not at a fixed time of
                    // day.
                    this.dailyTaskTime = Utils.TimeNow().AddDays(1);
                    AddFlag(ActionFlags.DownloadData);
                }

                // The flag is cleared only after the check returns; if it throws, the outer catch
                // skips every later step and the flag stays set for the next run.
                if (0 != (actionFlags & BackgroundTask.ActionFlags.CheckEarnsEnd))
                {
                    Log.Info("BackgroundTask", "Check Earnings End");
                    await ClientLog.Instance().CheckEndEarningsDateAsync();
                    RemoveFlag(BackgroundTask.ActionFlags.CheckEarnsEnd);
                }

                if (0 != (actionFlags & BackgroundTask.ActionFlags.FetchMessages))
                {
                    try
                    {
                        uint fetched = messageCategories;
                        await MessageController.Instance().GetMessages(fetched);

                        // once per 12 hours
                        this.getMessagesTaskTime = Utils.TimeNow().AddHours(12);
                        // The fetched categories and the flag are cleared only after a successful
                        // fetch. On failure both stay set for a retry; categories requested
                        // during the fetch stay set.
                        messageCategories &= ~fetched;
                        RemoveFlag(BackgroundTask.ActionFlags.FetchMessages);
                    }
                    catch (Exception e)
                    {
                        // The flag and categories stay set, and the timer is pulled in to five
                        // minutes so the fetch is queued again soon.
                        this.getMessagesTaskTime = Utils.TimeNow().AddMinutes(5);
                        Log.Error("BackgroundTask", "Exception " + e.Message);
                    }
                }

                if (0 != (actionFlags & BackgroundTask.ActionFlags.DownloadData))
                {
                    Log.Info("BackgroundTask", "Rules");
                    // GetRulesFromServer swallows its own exceptions, so the flag is cleared even
                    // when the download fails; the next try waits for the next daily time.
                    await GetRulesFromServer();
                    RemoveFlag(BackgroundTask.ActionFlags.DownloadData);

                    DataUsageTracker.Instance().Init();
                }

                var prefs = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context);
                // When a migration is pending and a migration record is found, FetchMessages is
                // set again; the fetch step has already run, so the messages are fetched on the
                // following run.
                var migrate = prefs.GetBoolean(ObdeTecApplication.PrefsMigrationCheck, false);

                if (migrate)
                {
                    if (await HandlePendingMigration())
                        AddFlag(ActionFlags.FetchMessages);
                }

                // after checking profile and rules, what's left is amounts and earnings to upload
                if (0 != (actionFlags & BackgroundTask.ActionFlags.UploadData))
                {
                    // The flag is cleared before sending, so a DataChanged during the sends queues
                    // another upload. A send that throws skips the rest, which then wait until the
                    // flag is set again.
                    RemoveFlag(BackgroundTask.ActionFlags.UploadData);

                    Log.Info("BackgroundTask", "Send Profile");
                    await AzureHelper.SendProfile();

                    Log.Info("BackgroundTask", "Send Amounts");
                    await AzureHelper.SendAmounts();

                    Log.Info("BackgroundTask", "Send Limits");
                    await AzureHelper.SendLimits();

                    Log.Info("BackgroundTask", "Send ImpressionHistory");
                    await AzureHelper.SendImpressionHistory();

                    Log.Info("BackgroundTask", "Send Metrics");
                    await AzureHelper.SendMetrics();

                    Log.Info("BackgroundTask", "Send Metadata");
                    await AzureHelper.SendMetaData();
                }
            }
            catch (Exception e)
            {
                Log.Error("BackgroundTask", "Exception " + e.Message);
            }

            // Reached after a finished run or a caught exception, but not after the early return
            // for terms not accepted.
            DataUsageTracker.Instance().Update();
            pushingDataToServer = false;
        }

        private void DataChanged()
        {
            AddFlag(ActionFlags.UploadData);
        }

        /// <summary>
        /// Returns the delay in seconds until the next run. It shrinks only when the end date,
        /// taken at midnight, is 0 to 12 hours ahead by local time. In that case server time is
        /// used, or local time if the server gives none. Example: at 20:30 with the end date
        /// starting at midnight, 3.5 hours remain, which gives 1800. A gap of five minutes or less,
        /// including a negative one, gives 30. Anything above six hours gives 3600.
        /// </summary>
        private async Task<int> GetTimeout()
        {
            var profile = ObdeTecDatabase.Instance().GetProfile();

            DateTime earningsEndDate = profile.GetEarningsEndDate().Date;
            DateTime now = Utils.TimeNow();

            TimeSpan ts = earningsEndDate - now;

            // Outside this window the server is not queried and the hourly default applies.
            if (ts.TotalHours < 12 && ts.TotalHours >= 0)
            {
                DateTime? serverDateTime = await ClientLog.Instance().GetDateTime();

                DateTime serverNow;

                if (!serverDateTime.HasValue)
                {
                    serverNow = now;
                }
                else
                {
                    serverNow = serverDateTime.Value;
                }

                ts = earningsEndDate - serverNow;
                if (ts.TotalMinutes <= 5)
                {
                    return 30;
                }
                else if (ts.TotalMinutes <= 10)
                {
                    return 60;
                }
                else if (ts.TotalHours <= 1)
                {
                    return 5 * 60;
                }
                else if (ts.TotalHours <= 2)
                {
                    return 20 * 60;
                }
                else if (ts.TotalHours <= 6)
                {
                    return 30 * 60;
                }
            }

            return 60 * 60;
        }

        /// <summary>
        /// Downloads rules and, when rules are stored, updates the current amount, compares
        /// versions and raises a data change. Any exception, including a version string that
        /// System.Version cannot parse, is swallowed, so the steps after the failing one are
        /// skipped.
        /// </summary>
        private async Task GetRulesFromServer()
        {
            try
            {
                await AzureHelper.GetRulesFromServer();
                var rules = ObdeTecDatabase.Instance().GetRules();

                if (rules != null)
                {
                    AppData appData = ObdeTecDatabase.Instance().GetAppData();

                    // If the impression days is 0, set the impression as qualified immediately
                    // Keep in mind that the rules may change from the $0 impression days after a device registration.
                    if (rules.ImpressionsPerImpressionDays < 1 || rules.ImpressionDays < 1)
                    {
                        Amount amount = ObdeTecDatabase.Instance().GetAmount();
                        // Only an unqualified amount with the lock screen on is changed, so
                        // repeated runs leave an amount that is already qualified untouched.
                        if (amount != null && amount.ImpressionQualified == false && appData.LockScreenOn == true)
                        {
                            amount.ImpressionQualified = true;
                            amount.SwipeAmount = amount.LockScreenCredit;
                            ObdeTecDatabase.Instance().SaveAmount(amount, true);
                        }
                    }

                    // update LockScreenCredit for current amount.
                    Amount am = ObdeTecDatabase.Instance().GetAmount();

                    // The credit is filled only while it is zero, so later rule changes do not
                    // overwrite a credit that is already set.
                    if (am != null && am.LockScreenCredit == 0)
                    {
                        am.LockScreenCredit = rules.LockScreenCredit;
                        if (appData.LockScreenOn)
                        {
                            am.SwipeAmount = am.LockScreenCredit;
                        }
                        ObdeTecDatabase.Instance().SaveAmount(am, true);
                    }

                    // System.Version compares component by component, so for example 1.10 is newer
                    // than 1.9.
                    Version serverVersion = new Version(rules.AndroidClientVersion);

                    // get app version
                    Version installedVersion = new Version(ObdeTec.App.AppVersion);

                    if (serverVersion.CompareTo(installedVersion) > 0)
                    {
                        // more recent release
                        ObdeTec.App.AndroidNotificationToUpdate();
                    }

                    ObdeTecDatabase.Instance().DataChanged();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true whenever a migration record exists, even if the migration did not complete.
        /// The preference is cleared only on STATE_COMPLETE, so an unfinished migration is retried
        /// on later runs. Profile and amounts are uploaded before the migration is requested. Any
        /// exception gives false.
        /// </summary>
        private async Task<bool> HandlePendingMigration()
        {
            try
            {
                NumberMigrate migrate = await NumberMigrate.Get(ObdeTec.App.PhoneNumber);

                if (migrate != null)
                {
                    await AzureHelper.SendProfile();
                    await AzureHelper.SendAmounts();

                    NumberMigrate newMigrate = await NumberMigrate.MigrateNumber(migrate.Id);

                    if (newMigrate != null && newMigrate.State == NumberMigrate.STATE_COMPLETE)
                    {
                        await ClientLog.Instance().RestoreDataFromServer(true);

                        var prefs = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context);
                        var editor = prefs.Edit();

                        editor.PutBoolean(ObdeTecApplication.PrefsMigrationCheck, false).Commit();
                    }

                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Returns true when the advertising-ID lookup and the profile save finish without an
        /// exception, and false otherwise.
        /// </summary>
        public bool UpdateProfileAdvertisingState()
        {
            try
            {
                AdvertisingIdClient.Info idInfo = AdvertisingIdClient.GetAdvertisingIdInfo(this);
                String advId = idInfo.Id;

                // limited means user opted out to give the advertising id
                bool isLAT = idInfo.IsLimitAdTrackingEnabled;

                Profile profile = ObdeTecDatabase.Instance().GetProfile();

                ObdeTecDatabase.Instance().SaveProfile(profile, true);

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
