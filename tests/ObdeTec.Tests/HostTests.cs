// The start: the app, launched through the phone stand-in against the backend stand-in; and the
// head's splash, renderers and panel as the phone's platform drives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Android.OS;
using Android.Views;
using Android.Widget;
using ObdeTec.Android;
using ObdeTec.Android.App;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ObdeTec.Tests
{
    /// <summary>
    /// One ServerFixture is shared by all tests in this class, so they all use the server at
    /// server.Url.
    /// </summary>
    public class HostTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;

        public HostTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void A_new_phone_starts_on_the_terms_page()
        {
            using (var phone = new HostDriver(server.Url))
            {
                // WaitFor returns the screen text once the terms page shows; the assertions then
                // check the activity, the unticked checkbox and the accept button.
                string screen = phone.WaitFor("/ TermConditionsAcceptPage");
                Assert.StartsWith("[screen] FormsActivity", screen);
                Assert.Contains("checkbox checkTerms [ ]", screen);
                Assert.Contains("button acceptButton \"Accept All\"", screen);
            }
        }

        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        static void Call(object activity, string method, params object[] args)
        {
            // Lifecycle methods are not public, so they are found by name; a missing name makes
            // GetMethod return null, and the call then throws.
            activity.GetType().GetMethod(method, Private).Invoke(activity, args);
        }

        /// <summary>The messages waiting on the main Looper (nothing pumps it in this process).</summary>
        static int Queued()
        {
            // Counts the messages without running them, so a scheduled splash tick shows as one
            // more entry.
            var queue = (IList)typeof(Looper).GetField("queue", Private).GetValue(Looper.MainLooper);
            lock (queue)
                return queue.Count;
        }

        [Fact]
        public void The_splash_ticks_once_per_start_and_not_under_the_airplane_mode_dialog()
        {
            TestPhone.Start();
            var splash = new SplashActivity();
            // Casting to object passes one null argument; a bare null would be taken as a null
            // params array.
            Call(splash, "OnCreate", (object)null);
            int before = Queued();
            Call(splash, "OnStart");
            Call(splash, "OnStop");
            Call(splash, "OnStart");
            // Start, stop and start again leave exactly one tick queued, because the stop removed
            // the first.
            Assert.Equal(before + 1, Queued());
            // Backing out stops the splash: its tick goes with it.
            Call(splash, "OnStop");
            Assert.Equal(before, Queued());

            // Sets airplane mode through the private static values dictionary behind Settings;
            // finally turns it off again so later tests are not affected.
            var settings = (IDictionary<string, int>)typeof(global::Android.Provider.Settings).GetField("values", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            settings["airplane_mode_on"] = 1;
            try
            {
                var airplane = new SplashActivity();
                Call(airplane, "OnCreate", (object)null);
                Call(airplane, "OnStart");
                // With airplane mode on, OnStart queues no tick.
                Assert.Equal(before, Queued());
            }
            finally
            {
                settings["airplane_mode_on"] = 0;
            }
        }

        [Fact]
        public void The_terms_activity_starts_without_the_splashs_title_id()
        {
            TestPhone.Start();
            // With a zero title id, OnCreate must return without throwing; nothing else is
            // asserted.
            SplashActivity.titleId = 0;
            Call(new TermsConditionsActivity(), "OnCreate", (object)null);
        }

        [Fact]
        public void Renderers_let_go_of_their_element_when_the_platform_sets_none()
        {
            TestPhone.Start();
            // Each renderer gets a null element, and the two label renderers get a real element
            // first; the test passes if none throws.
            new MainPageRenderer().SetElement(null);
            new SwipeAndSavePageRenderer().SetElement(null);
            new MyOfferListPageRenderer().SetElement(null);
            var stage = new StageWebLabelRenderer();
            stage.SetElement(new StageWebLabel());
            stage.SetElement(null);
            var lines = new LineLimitLabelRenderer();
            lines.SetElement(new LineLimitLabel());
            lines.SetElement(null);
        }

        [Fact]
        public void The_panel_shown_again_asks_with_all_its_buttons_and_runs_only_its_own_answer()
        {
            TestPhone.Start();
            // ShowThenHide and then two Show calls on the same panel: the second Show must bring
            // back the second line and both buttons, and its callbacks must replace the first's.
            var panel = new NotificationPanel(new global::Android.App.Activity());
            int first = 0, second = 0;
            panel.ShowThenHide(1000, "Thanks", -1, -1);
            panel.Show(1000, "Saved $1", 6, 8, "Like it?", () => first++, () => { });
            panel.Show(1000, "Saved $2", 6, 8, "Like it?", () => second++, () => { });

            var yes = panel.FindViewById<Button>(Resource.Id.yesButton);
            Assert.Equal(ViewStates.Visible, panel.FindViewById<TextView>(Resource.Id.line2).Visibility);
            Assert.Equal(ViewStates.Visible, yes.Visibility);
            Assert.Equal(ViewStates.Visible, panel.FindViewById<Button>(Resource.Id.noButton).Visibility);
            // One click on yes must run only the latest yes callback.
            yes.PerformClick();
            Assert.Equal(0, first);
            Assert.Equal(1, second);
        }

        [Fact]
        public void A_watched_video_is_credited_once_when_the_page_shows_twice_at_once()
        {
            TestPhone.NewNumber();
            var renderer = new WatchAndSavePageRenderer();
            renderer.SetElement(new WatchAndSavePage());
            ObdeTec.App.VideoWatchedCredit = true;
            // Called twice back to back while VideoWatchedCredit is set; the count must still rise
            // by one.
            renderer.ShowVideoWatched();
            renderer.ShowVideoWatched();
            // Waits 1.5 s so any delayed crediting finishes before the count is read.
            Thread.Sleep(1500);
            Assert.Equal(1, ObdeTecDatabase.Instance().GetAmount().VideoCount);
        }
    }
}
