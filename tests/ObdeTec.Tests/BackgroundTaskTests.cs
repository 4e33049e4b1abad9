/*
 * Checks when the background service schedules its next run. Each test starts the service with the
 * earning-end check action, then polls until the service has queued a restart alarm. It then reads
 * how far ahead that alarm fires. NextRun uses reflection to read the AlarmManager's private alarm
 * list and the main Looper's private queue, and pairs the single alarm's callback with its queue
 * entry to get the due time. Dispose stops the service, so no test inherits a running one.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using ObdeTec.Android;
using Xunit;

namespace ObdeTec.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so the constructor and Dispose bracket each
    /// test.
    /// </summary>
    public class BackgroundTaskTests : IDisposable
    {
        public BackgroundTaskTests()
        {
            TestPhone.NewNumber();
        }

        public void Dispose()
        {
            BackgroundTask.StopService(TestPhone.Context);
        }

        /// <summary>
        /// How far ahead the service's restart alarm is set. The phone stand-in shows no alarm
        /// times, so this reads the one the app's only alarm left queued on the main Looper.
        /// </summary>
        static TimeSpan? NextRun()
        {
            const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
            var manager = (AlarmManager)TestPhone.Context.GetSystemService(Context.AlarmService);
            // The field names and tuple shapes are private details; if a field is missing,
            // GetField gives null and the next call throws, failing the test.
            var alarms = (IList)typeof(AlarmManager).GetField("alarms", Private).GetValue(manager);
            var queue = (IList)typeof(Looper).GetField("queue", Private).GetValue(Looper.MainLooper);
            // Both lists are locked while they are read, because the service's thread may add or
            // remove entries while WaitFor polls.
            lock (alarms)
                lock (queue)
                {
                    // SingleOrDefault gives null when no alarm is set and throws if there are two,
                    // so the test never picks between alarms.
                    var fire = alarms.Cast<Tuple<PendingIntent, Action>>().Select(a => a.Item2).SingleOrDefault();
                    // The queue entry is matched by the same Action reference; Item1 is read as
                    // its due time in Unix milliseconds.
                    var queued = queue.Cast<Tuple<long, long, Action>>().SingleOrDefault(q => q.Item3 == fire);
                    if (fire == null || queued == null)
                        return null;
                    // For example, a due time 86,340,000 ms after now gives 23 h 59 min, which is
                    // inside the first test's range.
                    return DateTimeOffset.FromUnixTimeMilliseconds(queued.Item1) - DateTimeOffset.UtcNow;
                }
        }

        static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                // Fails after 30 s of polling instead of hanging, checking every 50 ms.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out");
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void UntilTheTermsAreAcceptedTheServiceComesBackADayLater()
        {
            BackgroundTask.StartService(TestPhone.Context, BackgroundTask.ActionCheckEarningEnd);

            // Polls until some alarm lies more than 2 hours ahead; the range check then pins it
            // within one minute below 24 hours, which allows for elapsed test time.
            WaitFor(() => NextRun() > TimeSpan.FromHours(2));
            Assert.InRange(NextRun().Value, TimeSpan.FromHours(24) - TimeSpan.FromMinutes(1), TimeSpan.FromHours(24));
        }

        [Fact]
        public void OnceTheTermsAreAcceptedARunSyncsAndComesBackInAnHour()
        {
            var profile = ObdeTecDatabase.Instance().GetProfile();
            profile.TCAcceptedVersion = 1;
            profile.SetTCAcceptedDate(DateTime.UtcNow);
            // More than 12 hours before the earnings end, the server's clock is not asked.
            profile.SetEarningsEndDate(DateTime.UtcNow.AddDays(3));
            ObdeTecDatabase.Instance().SaveProfile(profile);

            BackgroundTask.StartService(TestPhone.Context, BackgroundTask.ActionCheckEarningEnd);

            // A null dirty profile means the run has cleared it, which is taken as the sync having
            // happened; the alarm must be queued as well.
            WaitFor(() => ObdeTecDatabase.Instance().GetProfileIfDirty() == null && NextRun() != null);
            Assert.InRange(NextRun().Value, TimeSpan.FromHours(1) - TimeSpan.FromMinutes(1), TimeSpan.FromHours(1));
        }
    }
}
