using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Preferences;
using ObdeTec.Android;
using Xunit;
using Xunit.Sdk;

namespace ObdeTec.Tests
{
    /// <summary>
    /// The phone the Android head runs on in these tests: a fresh data folder (databases too,
    /// as on a phone), the backend stand-in, and the app started once per process as the splash
    /// and FormsActivity start it (Forms.Init registers the head's Crypto, NetworkUtils ...).
    /// Each test then moves to a number of its own, as a SIM change does, which opens empty
    /// databases for it.
    /// </summary>
    static class TestPhone
    {
        static long number = 5551230100;
        static ServerFixture server;

        public static Context Context
        {
            get { return Application.Context; }
        }

        public static ISharedPreferences Prefs
        {
            get { return PreferenceManager.GetDefaultSharedPreferences(Application.Context); }
        }

        public static void Start()
        {
            if (server != null)
                return;
            string dir = Path.Combine(Path.GetTempPath(), "obdetec-tests", Guid.NewGuid().ToString("N"));
            // SQLite_Android keeps its databases in MyDocuments, which is $HOME/Documents here.
            Directory.CreateDirectory(Path.Combine(dir, "Documents"));
            Environment.SetEnvironmentVariable("HOME", dir);
            Environment.SetEnvironmentVariable("ANDROID_DATA_DIR", Path.Combine(dir, "data"));
            Environment.SetEnvironmentVariable("ANDROID_LINE1_NUMBER", "+1 (555) 123-4567");
            server = new ServerFixture();
            UseServer();
            Application.LoadManifest(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml"));
            Xamarin.Forms.Forms.Init(new Activity(), null);
            ObdeTecApplication.Instance();
        }

        static void UseServer()
        {
            Environment.SetEnvironmentVariable("OBDETEC_SERVICE_URL", server.Url);
            Environment.SetEnvironmentVariable("OBDETEC_METRICS_URL", server.Url + "/v1/events");
        }

        public static long NewNumber()
        {
            Start();
            UseServer();
            long n = Interlocked.Increment(ref number);
            ObdeTec.App.SetPhoneNumber(n);
            return n;
        }

        public static void ClearNotifications()
        {
            ((NotificationManager)Context.GetSystemService(Context.NotificationService)).CancelAll();
        }

        /// <summary>
        /// Waits until the services that a test started are done with their work: a BackgroundTask
        /// run goes on after its start (and after StopService) until it lets go of its guard, and
        /// an intent service stops itself when its work is done. Left running, they would work on
        /// the next test's number, databases and server.
        /// </summary>
        public static void WaitForServices()
        {
            var running = (IDictionary)typeof(Service).GetField("running", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var busy = typeof(BackgroundTask).GetField("pushingDataToServer", BindingFlags.Instance | BindingFlags.NonPublic);
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (true)
            {
                lock (running)
                    if (running.Values.Cast<Service>().All(s => s is BackgroundTask ? !(bool)busy.GetValue(s) : !(s is IntentService)))
                        return;
                if (watch.Elapsed > TimeSpan.FromSeconds(60))
                    throw new TimeoutException("A service's background work did not end.");
                Thread.Sleep(50);
            }
        }
    }

    /// <summary>Each test ends when the work that it started in the background has ended.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class WaitForServicesAttribute : BeforeAfterTestAttribute
    {
        public override void After(MethodInfo methodUnderTest)
        {
            TestPhone.WaitForServices();
        }
    }

    public class ObdeTecApplicationTests
    {
        [Fact]
        public void TheSimNumberKeepsItsLastTenDigitsAndANewOneStartsAMigration()
        {
            TestPhone.NewNumber();
            TestPhone.Prefs.Edit().PutBoolean(ObdeTecApplication.PrefsMigrationCheck, false).Commit();
            ObdeTecApplication.Instance().LockScreenOn(TestPhone.Context);
            TestPhone.ClearNotifications();

            Environment.SetEnvironmentVariable("ANDROID_LINE1_NUMBER", "+1 (555) 010-2030");
            ObdeTec.App.SetPhoneNumber(-1);

            Assert.Equal(5550102030, ObdeTec.App.PhoneNumber);
            Assert.Equal(5550102030, TestPhone.Prefs.GetLong(ObdeTecApplication.PrefsNumber, 0));
            Assert.True(TestPhone.Prefs.GetBoolean(ObdeTecApplication.PrefsMigrationCheck, false));
            Assert.Contains(ObdeTec.App.SIM_CHANGED_NOTIFICATION, NotificationManager.Active.Keys);
            Assert.False(Sdk.Adenda.Lockscreen.AdendaAgent.IsOptedIn(TestPhone.Context));
            // The new number has databases of its own.
            Assert.Equal(0, ObdeTecDatabase.Instance().GetProfile().TCAcceptedVersion);

            // A number of 0 (no SIM number, airplane mode off) keeps the current one.
            ObdeTec.App.SetPhoneNumber(0);
            Assert.Equal(5550102030, ObdeTec.App.PhoneNumber);
            Environment.SetEnvironmentVariable("ANDROID_LINE1_NUMBER", "+1 (555) 123-4567");
        }

        [Fact]
        public void ASimSwappedWhileTheAppWasNotRunningIsFoundAtTheNextStart()
        {
            TestPhone.NewNumber();
            ObdeTecApplication.Instance().LockScreenOn(TestPhone.Context);
            TestPhone.Prefs.Edit().PutBoolean(ObdeTecApplication.PrefsMigrationCheck, false).Commit();
            TestPhone.ClearNotifications();

            // The app's process is gone (no database open) and the phone starts with another SIM.
            ObdeTecDatabase.Destroy();
            Environment.SetEnvironmentVariable("ANDROID_LINE1_NUMBER", "5550405060");
            try
            {
                new ObdeTecApplication();
            }
            finally
            {
                Environment.SetEnvironmentVariable("ANDROID_LINE1_NUMBER", "+1 (555) 123-4567");
            }

            Assert.Equal(5550405060, ObdeTec.App.PhoneNumber);
            Assert.True(TestPhone.Prefs.GetBoolean(ObdeTecApplication.PrefsMigrationCheck, false));
            Assert.Contains(ObdeTec.App.SIM_CHANGED_NOTIFICATION, NotificationManager.Active.Keys);
            Assert.False(Sdk.Adenda.Lockscreen.AdendaAgent.IsOptedIn(TestPhone.Context));
            Assert.Equal(0, ObdeTecDatabase.Instance().GetProfile().TCAcceptedVersion);
        }

        [Fact]
        public void InAirplaneModeAStartWithNoSimNumberKeepsTheStoredOne()
        {
            long number = TestPhone.NewNumber();
            ObdeTecDatabase.Destroy();
            var settings = (System.Collections.Generic.IDictionary<string, int>)typeof(global::Android.Provider.Settings).GetField("values", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            settings["airplane_mode_on"] = 1;
            Environment.SetEnvironmentVariable("ANDROID_LINE1_NUMBER", "");
            ObdeTecApplication app;
            try
            {
                app = new ObdeTecApplication();
            }
            finally
            {
                settings["airplane_mode_on"] = 0;
                Environment.SetEnvironmentVariable("ANDROID_LINE1_NUMBER", "+1 (555) 123-4567");
            }

            Assert.True(app.IsInitialised());
            Assert.Equal(number, ObdeTec.App.PhoneNumber);
        }

        [Fact]
        public void UpgradingFromBefore207MakesTermsAcceptersAcceptAgain()
        {
            long upgraded = TestPhone.NewNumber();
            var profile = ObdeTecDatabase.Instance().GetProfile();
            profile.TCAcceptedVersion = 1;
            ObdeTecDatabase.Instance().SaveProfile(profile);
            var appData = ObdeTecDatabase.Instance().GetAppData();
            appData.TermsCompletionReminderStage = 1;
            ObdeTecDatabase.Instance().SaveAppData(appData);
            long kept = TestPhone.NewNumber();
            profile = ObdeTecDatabase.Instance().GetProfile();
            profile.TCAcceptedVersion = 1;
            ObdeTecDatabase.Instance().SaveProfile(profile);

            // The version is checked when a number's databases open.
            TestPhone.Prefs.Edit().PutString(ObdeTecApplication.PrefsAppVersion, "2.0.5 (Build 12)").Commit();
            ObdeTec.App.SetPhoneNumber(upgraded);

            Assert.True(ObdeTecDatabase.Instance().GetProfile().NeedsToReAcceptTC);
            Assert.Equal(-1, ObdeTecDatabase.Instance().GetAppData().TermsCompletionReminderStage);
            Assert.Equal("2.1.0", TestPhone.Prefs.GetString(ObdeTecApplication.PrefsAppVersion, null));
            var metric = ObdeTecDatabase.Instance().GetMetrics().Single(m => m.Key == AppConstants.MetricUpgradedBuild);
            Assert.Equal("{\"from\":\"2.0.5\",\"to\":\"2.1.0\"}", metric.Data);

            // From 2.0.8 on, accepted terms stand.
            TestPhone.Prefs.Edit().PutString(ObdeTecApplication.PrefsAppVersion, "2.0.8").Commit();
            ObdeTec.App.SetPhoneNumber(kept);
            Assert.False(ObdeTecDatabase.Instance().GetProfile().NeedsToReAcceptTC);
        }
    }
}
