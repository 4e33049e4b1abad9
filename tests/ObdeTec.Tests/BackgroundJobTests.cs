// What runs without a screen: the background service's sync, the receivers the system sends
// to, push registration and the earnings period's end, on the phone stand-in.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using Android.App;
using Android.Content;
using ObdeTec.Android;
using ObdeTec.Data;
using Xunit;

namespace ObdeTec.Tests
{
    /// <summary>
    /// Every test in the class shares one ServerFixture, whose Url, AppKey and Secret serve both
    /// the phones and the direct backend calls. Dispose stops the background service after each
    /// test.
    /// </summary>
    public class BackgroundJobTests : IClassFixture<ServerFixture>, IDisposable
    {
        readonly ServerFixture server;

        public BackgroundJobTests(ServerFixture server)
        {
            this.server = server;
        }

        public void Dispose()
        {
            BackgroundTask.StopService(TestPhone.Context);
        }

        /// <summary>
        /// The condition is checked before the clock, so a condition that is already true returns
        /// at once. Otherwise it polls every 100 ms and fails the test, naming what it waited for,
        /// once 60 seconds have passed.
        /// </summary>
        static void WaitUntil(Func<bool> condition, string what)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "timed out waiting for " + what);
                Thread.Sleep(100);
            }
        }

        /// <summary>How many lines of the phone's log hold the text.</summary>
        static int Logged(HostDriver phone, string text)
        {
            string log = Path.Combine(phone.DataDir, "logcat.txt");
            // A log that does not exist yet counts as zero matching lines.
            if (!File.Exists(log))
                return 0;
            // Opened with FileShare.ReadWrite so the read still works while the phone keeps
            // writing to its log.
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd().Split('\n').Count(l => l.Contains(text));
        }

        static bool LockScreenOptedIn(HostDriver phone)
        {
            // A missing preferences file means the phone has not opted in.
            string prefs = Path.Combine(phone.DataDir, "shared_prefs", "sdk.adenda.lockscreen.json");
            return File.Exists(prefs) && File.ReadAllText(prefs).Contains("\"opted_in\":true");
        }

        /// <summary>A call to the backend's old API, as the phone with that number signs it.</summary>
        JsonNode Call(HttpMethod method, string path, long phone, string json = null)
        {
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(method, server.Url + path))
            {
                request.Headers.Add("X-ZUMO-APPLICATION", ServerFixture.AppKey);
                request.Headers.Add("X-AppSecretCode", ServerFixture.Secret);
                request.Headers.Add("X-PhoneNumber", phone.ToString());
                // The password is the number plus 13, so the number 100 would send "100:113",
                // Base64-encoded.
                request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(phone + ":" + (phone + 13))));
                if (json != null)
                    request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = client.Send(request);
                // Any status that is not a success fails the test, and the message names both the
                // path and the status.
                Assert.True(response.IsSuccessStatusCode, path + ": " + response.StatusCode);
                return JsonNode.Parse(response.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void Accepting_the_terms_syncs_the_phone_and_registers_it_for_push()
        {
            using (var phone = new HostDriver(server.Url))
            {
                phone.WaitFor("/ TermConditionsAcceptPage");
                phone.Send("check checkTerms");
                phone.Send("tap \"Accept All\"");
                phone.WaitFor("/ UserProfilePage");

                // Push registration must be logged exactly once, not repeated by the sync and the
                // upload that follow.
                WaitUntil(() => Logged(phone, "Push registration done") == 1, "push registration");
                WaitUntil(() => Logged(phone, "Send Metadata") > 0, "the upload");
                Assert.True(Logged(phone, "SendProfile() OK") > 0);
                // No error line from BackgroundTask may appear anywhere in the log.
                Assert.Equal(0, Logged(phone, "E/BackgroundTask"));
                // The backend's stored profile for this number shows terms version 1 as accepted.
                Assert.Equal(1L, (long)Call(HttpMethod.Get, "/api/profile", 5551234567)["tcAcceptedVersion"]);
            }
        }

        [Fact]
        public void The_systems_broadcasts_start_the_service_and_a_new_sim_migrates_the_number()
        {
            using (var phone = new HostDriver(server.Url, null, "5551112222"))
            {
                phone.WaitFor("/ TermConditionsAcceptPage");
                // Each broadcast must raise the number of logged service starts above the count
                // taken just before it was sent.
                foreach (string broadcast in new[] { "boot", "connectivity" })
                {
                    int started = Logged(phone, "BackgroundTask Service Started");
                    phone.Send("broadcast " + broadcast);
                    WaitUntil(() => Logged(phone, "BackgroundTask Service Started") > started, broadcast);
                }
                phone.Send("broadcast android.intent.action.MY_PACKAGE_REPLACED");
                // Replacing the package leads to the lock-screen opt-in being written.
                WaitUntil(() => LockScreenOptedIn(phone), "the lock screen");

                // The backend holds a migration of the old number to the new SIM's number.
                Call(HttpMethod.Patch, "/api/numberMigrate/sim-1", 5559876543, "{\"fromPhoneNumber\":5551112222,\"toPhoneNumber\":5559876543}");
                // The SIM broadcast carries the new number the migration points to.
                phone.Send("broadcast sim 5559876543");
                string screen = phone.WaitFor("SIM Changed");
                Assert.Contains("(no app on the screen)", screen);
                // The SIM change raises its notice while no app is on the screen, and it clears
                // the lock-screen opt-in.
                Assert.False(LockScreenOptedIn(phone));

                phone.Send("tap \"SIM Changed\"");
                // Tapping the notice opens the terms again with the box unchecked, so the new
                // number must accept them again.
                phone.WaitFor("checkbox checkTerms [ ]");
                phone.Send("check checkTerms");
                phone.Send("tap \"Accept All\"");
                phone.WaitFor("/ UserProfilePage");
                // Once the terms are accepted again, the backend reports the migration with state
                // 1.
                Assert.Equal(1L, (long)Call(HttpMethod.Get, "/api/numberMigrate/getany/5559876543", 5559876543)["state"]);
            }
        }

        [Fact]
        public void AnEndedPeriodClosesWithItsSavingsAndANewOneStarts()
        {
            TestPhone.NewNumber();
            TestPhone.ClearNotifications();
            var profile = ObdeTecDatabase.Instance().GetProfile();
            profile.TCAcceptedVersion = 1;
            profile.SubscriberState = 1;
            profile.SetTCAcceptedDate(DateTime.UtcNow.AddDays(-40));
            // The period began 40 days ago and ended one month later, so it closed about ten days
            // before today.
            DateTime signUp = DateTime.UtcNow.Date.AddDays(-40), ended = signUp.AddMonths(1);
            profile.SetSignUpStartDate(signUp);
            profile.SetEarningsEndDate(ended);
            ObdeTecDatabase.Instance().SaveProfile(profile);
            var amount = ObdeTecDatabase.Instance().GetAmount();
            amount.SurveyAmount = 50;
            // 50 in survey savings waits to be moved into the closing period's total.
            ObdeTecDatabase.Instance().SaveAmount(amount, true);

            BackgroundTask.StartService(TestPhone.Context, BackgroundTask.ActionCheckEarningEnd);

            // Only the end date moving past the old end shows that the service has closed the
            // period.
            WaitUntil(() => ObdeTecDatabase.Instance().GetProfile().GetEarningsEndDate() > ended, "the period's end");
            profile = ObdeTecDatabase.Instance().GetProfile();
            // The new end is the sign-up date plus two months, which is exactly one month after
            // the old end.
            Assert.Equal(signUp.AddMonths(2), profile.GetEarningsEndDate());
            Assert.Equal(50, profile.TotalSavings);
            // The 50 moves into TotalSavings and the survey amount returns to 0.
            Assert.Equal(0, ObdeTecDatabase.Instance().GetAmount().SurveyAmount);
            // The notice reads $0.50 for an amount of 50, so amounts are held in cents.
            Assert.Contains("$0.50", NotificationManager.Active[ObdeTec.App.END_BILL_CYCLE_NOTIFICATION].Text);
        }

        /// <summary>
        /// Reads the log of the in-process Application rather than a HostDriver's log. It does not
        /// share the file, and it throws if the log is missing.
        /// </summary>
        static int Logged(string text)
        {
            return File.ReadAllLines(Path.Combine(Application.DataDir, "logcat.txt")).Count(l => l.Contains(text));
        }

        [Fact]
        public void TheServicesReceiversCheckTheEarningsOnceADayAndHandleTheScreenAndTheLockScreen()
        {
            TestPhone.NewNumber();
            BackgroundTask.StartService(TestPhone.Context);

            int started = Logged("BackgroundTask Service Started");
            TestPhone.Context.SendBroadcast(new Intent("android.intent.action.TIME_TICK"));
            TestPhone.Context.SendBroadcast(new Intent(Intent.ActionTimeChanged));
            // The two time broadcasts together log exactly one more service start.
            Assert.Equal(started + 1, Logged("BackgroundTask Service Started"));

            TestPhone.Context.SendBroadcast(new Intent(Intent.ActionScreenOff));
            TestPhone.Context.SendBroadcast(new Intent(Intent.ActionScreenOn));
            // The metric broadcast's Key, Type and Flags extras are stored as a metric, checked
            // below.
            TestPhone.Context.SendBroadcast(new Intent("com.jalvaria.obdetec.intent.action.METRIC")
                .PutExtra("Key", "ad-7").PutExtra("Type", 2).PutExtra("Flags", (int)Metric.eFlags.Upload));

            // An unlock shows the lock-screen message queued for it.
            ObdeTecDatabase.Instance().SaveLockScreenMessage(new LockScreenMessage("queued", 0, null));
            TestPhone.Context.SendBroadcast(new Intent("com.jalvaria.obdetec.intent.action.UNLOCK"));
            // The unlock takes the queued lock-screen message, so none is left.
            Assert.Null(ObdeTecDatabase.Instance().GetNextLockScreenMessage());

            // The screen-on metric is recorded asynchronously, so the test polls for it. After the
            // screen turns off and then on, exactly one such metric is expected.
            WaitUntil(() => ObdeTecDatabase.Instance().GetMetrics().Any(m => m.Key == AppConstants.MetricScreenOn), "the screen-on metric");
            var metrics = ObdeTecDatabase.Instance().GetMetrics();
            Assert.Single(metrics, m => m.Key == AppConstants.MetricScreenOn);
            var ad = Assert.Single(metrics, m => m.Key == "ad-7");
            // Type 2 from the broadcast is stored as the AppConstants lock-screen ad type, and the
            // Upload flag is kept as sent.
            Assert.Equal(AppConstants.TypeLockScreenJalvariaAd, ad.Data);
            Assert.Equal(Metric.eFlags.Upload, ad.Flags);
        }
    }
}
