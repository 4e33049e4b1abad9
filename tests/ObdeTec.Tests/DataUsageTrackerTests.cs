/*
 * Checks how DataUsageTracker switches lockscreen ads under a mobile data cap. Traffic sets
 * environment variables for the received byte count and the network type. Ads reads the enable_ads
 * string the tracker is expected to write. The constructor sets a 1 KB cap over a 60-minute window
 * and resets the tracker's saved counters and flags, so each test starts uncapped with zero mobile
 * traffic.
 */
using System;
using Android.App;
using Android.Content;
using ObdeTec.Android;
using Xunit;

namespace ObdeTec.Tests
{
    public class DataUsageTrackerTests : IDisposable
    {
        public DataUsageTrackerTests()
        {
            TestPhone.NewNumber();
            var rules = ObdeTecDatabase.Instance().GetRules();
            rules.MobileDataLimitKB = 1;
            rules.MobileDataLimitMinutes = 60;
            ObdeTecDatabase.Instance().SaveRules(rules);
            // Zeroes the counters and reset time and clears limited, so a cap reached by an
            // earlier test does not carry over.
            TestPhone.Prefs.Edit().PutLong("baseTracker", 0).PutLong("totalWifi", 0).PutLong("totalMobile", 0)
                .PutLong("dataLimitResetTime", 0).PutBoolean("limited", false).PutBoolean("newLimit", true).Commit();
            Traffic(0, "mobile");
        }

        public void Dispose()
        {
            // Clears both variables so later tests in the process see no traffic settings.
            Environment.SetEnvironmentVariable("ANDROID_TRAFFIC_RX", null);
            Environment.SetEnvironmentVariable("ANDROID_NETWORK", null);
        }

        static void Traffic(long received, string network)
        {
            Environment.SetEnvironmentVariable("ANDROID_TRAFFIC_RX", received.ToString());
            Environment.SetEnvironmentVariable("ANDROID_NETWORK", network);
        }

        static string Ads()
        {
            return TestPhone.Context.GetSharedPreferences("sdk.adenda.lockscreen", FileCreationMode.Private).GetString("enable_ads", null);
        }

        [Fact]
        public void MobileUseOverTheCapTurnsAdsOffExceptOnWifi()
        {
            var tracker = new DataUsageTracker();
            tracker.Init();
            Assert.Equal("True", Ads());

            // 1000 bytes stay under the 1 KB cap.
            Traffic(1000, "mobile");
            tracker.Update();
            Assert.Equal("True", Ads());
            // 2048 bytes is 2 KB, over the 1 KB cap, so ads are expected off.
            Traffic(2048, "mobile");
            tracker.Update();
            Assert.Equal("False", Ads());
            // Updates again while over the cap; the final assertion expects the cap metric to be
            // recorded only once.
            tracker.Update();

            // The same byte count, now on wifi; after the connection change ads are expected back
            // on.
            Traffic(2048, "wifi");
            tracker.HandleConnectionChange();
            Assert.Equal("True", Ads());
            Assert.Single(ObdeTecDatabase.Instance().GetMetrics(), m => m.Key == AppConstants.MetricDataCapReached);
        }

        [Fact]
        public void TheCapHoldsAfterARestartUntilTheWindowEnds()
        {
            // Keeps the old TZ to restore in finally; ClearCachedData makes TimeZoneInfo read the
            // changed variable.
            string zone = Environment.GetEnvironmentVariable("TZ");
            // West of UTC, a window end read back as local time would already be over.
            Environment.SetEnvironmentVariable("TZ", "Etc/GMT+5");
            TimeZoneInfo.ClearCachedData();
            try
            {
                var tracker = new DataUsageTracker();
                tracker.Init();
                Traffic(2048, "mobile");
                tracker.Update();
                Assert.Equal("False", Ads());

                // A second tracker over the same saved preferences, as after a restart, must still
                // find the cap in force.
                var restarted = new DataUsageTracker();
                restarted.Init();
                Assert.Equal("False", Ads());
                Assert.True(TestPhone.Prefs.GetBoolean("limited", false));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }
    }
}
