// Swipe & Save: the lock screen turned on and off, unlocks counted toward the swipe goal under the
// swipe limit, the progress page with its demo lock screen, and the lock screen's settings.
using System;
using System.Threading;
using ObdeTec.Data;
using Xunit;

namespace ObdeTec.Tests
{
    /// <summary>
    /// Runs Swipe &amp; Save through the app on a HostDriver phone and, in the last test, through
    /// the client's local data alone. Each app test onboards a fresh number with NewUser, then
    /// sends unlocks, taps and setting changes and reads what the host prints. Unlock counts show
    /// up in the printed output rather than on a screen, so WaitForOutput polls for them. The last
    /// test edits the local rules and amount directly and calls IncrementSwipeCount, which pins
    /// down exactly which swipe reports the limit and when the goal pays.
    /// </summary>
    public class SwipeAndSaveJobTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;

        public SwipeAndSaveJobTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>A new phone (its own number on the server) through terms, profile and intro.</summary>
        HostDriver NewUser(string number)
        {
            var phone = new HostDriver(server.Url, null, number);
            phone.WaitFor("/ TermConditionsAcceptPage");
            phone.Onboard();
            phone.WaitFor("/ MainPage");
            return phone;
        }

        /// <summary>
        /// Polls Output every 100 ms until it contains the text, and after the given seconds throws
        /// with the whole output attached so a failure shows what the host printed instead.
        /// </summary>
        static void WaitForOutput(HostDriver phone, string text, int seconds = 60)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (!phone.Output.Contains(text))
            {
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("The host never printed \"" + text + "\":\n" + phone.Output);
                Thread.Sleep(100);
            }
        }

        [Fact]
        public void SimpleSaveInSettingsTurnsTheLockScreenOffAfterThePromptAndOnAgain()
        {
            using (var phone = NewUser("5552100001"))
            {
                phone.Send("unlock");
                // Confirms the lock screen is counting before it is switched off.
                WaitForOutput(phone, "LockCount=1");
                phone.Send("tap action_bar_button_settings.png");
                phone.Send("tap Settings");
                phone.WaitFor("checkbox simpleSaveCheckBox [x]");
                phone.Send("uncheck simpleSaveCheckBox");
                // Unchecking does not act at once: the app prompts with Keep Saving and Stop
                // Saving, and only Stop Saving turns the lock screen off.
                phone.WaitFor("[Keep Saving] [Stop Saving]");
                phone.Send("answer \"Stop Saving\"");
                WaitForOutput(phone, "LockScreenOff()");
                phone.Send("unlock");
                // With the lock screen off an unlock is reported but not counted, so the count
                // stays at 1 until the box is checked again and the next unlock makes it 2.
                WaitForOutput(phone, "the lock screen is off: nothing to unlock");

                phone.Send("check simpleSaveCheckBox");
                phone.WaitFor("checkbox displayClockCheckBox [x]");
                phone.Send("unlock");
                WaitForOutput(phone, "LockCount=2");
            }
        }

        [Fact]
        public void UnlocksCountTowardTheGoalAndTheSwipeLimitIsShownOnTheLockScreen()
        {
            using (var phone = NewUser("5552100002"))
            {
                // The seed allows 10 swipes an hour; the 10th queues the message for a later unlock.
                for (int i = 0; i < 12; i++)
                    phone.Send("unlock");
                WaitForOutput(phone, "LockCount=12");
                // Unlocks past the limit are still counted, so all 12 reach LockCount and the
                // progress page.
                Assert.Contains("swipe limit", phone.Output);
                phone.Send("tap \"Simple Save\"");
                // The progress label shows unlocks over the goal, here 12 of 300.
                phone.WaitFor("swipeCounterLabel \"12/300\"");
            }
        }

        [Fact]
        public void TheProgressPageShowsThePayoutDateAndItsDemoLockScreenClosesOnAFling()
        {
            using (var phone = NewUser("5552100003"))
            {
                phone.Send("tap \"Simple Save\"");
                string screen = phone.WaitFor("/ SwipeAndSavePage");
                Assert.Contains("swipeCounterLabel \"0/300\"", screen);
                // Matches a capitalised three-letter month, a day number and the word payout, so
                // the test holds whatever the current date is.
                Assert.Matches("payoutDateLabel \"[A-Z][a-z]{2} \\d+ payout\"", screen);
                phone.Send("tap showHowWorks");
                phone.WaitFor("[screen] FakeLockScreen");
                phone.Send("fling");
                phone.WaitFor("/ SwipeAndSavePage");
            }
        }

        [Fact]
        public void TheLockScreenShowsTheWeatherAndClockAsSetAndContentSettingsAreKept()
        {
            using (var phone = NewUser("5552100004"))
            {
                phone.Send("tap action_bar_button_settings.png");
                phone.Send("tap Settings");
                phone.Send("uncheck displayWeatherCheckBox");
                phone.Send("check displayWeatherCheckBox");
                phone.Send("uncheck displayClockCheckBox");
                // Waiting for the clock box to show unchecked makes sure all four changes were
                // applied before the unlock.
                phone.WaitFor("checkbox displayClockCheckBox [ ]");
                // The weather is fetched from the backend in the background.
                Thread.Sleep(2000);
                phone.Send("unlock");
                WaitForOutput(phone, "LockCount=1");
                // The weather line is an optional minus sign, digits, a degree sign and a word.
                Assert.Matches("\\[lock screen\\] -?\\d+\u00b0 \\w+", phone.Output);

                phone.Send("tap \"Content Settings\"");
                phone.Send("uncheck sportsCheckBox");
                phone.WaitFor("checkbox sportsCheckBox [ ]");
                // Leaving the content settings and reopening them shows the unchecked sports box
                // was kept, not just drawn.
                phone.Send("back");
                phone.Send("tap \"Content Settings\"");
                phone.WaitFor("checkbox sportsCheckBox [ ]");
            }
        }

        static bool Swipe()
        {
            // Returns true only for the swipe that reaches the limit, as the test below shows; it
            // works on the local database without the app.
            return ClientLog.Instance().IncrementSwipeCount();
        }

        [Fact]
        public void OnlyTheSwipeThatReachesTheLimitReportsItAndTheGoalCreditsTheSwipeAmount()
        {
            TestPhone.NewNumber();
            var db = ObdeTecDatabase.Instance();
            var rules = db.GetRules();
            // The window allows 3 swipes per 60 minutes; the goal is 6 swipes worth 100 cents,
            // with SwipeCount reset to 0.
            rules.SwipesPerSwipeMinutes = 3;
            rules.SwipeMinutes = 60;
            rules.ImpressionsPerImpressionDays = 0;
            db.SaveRules(rules);
            var amount = db.GetAmount();
            amount.SwipeGoal = 6;
            amount.SwipeCount = 0;
            amount.LockScreenCredit = amount.SwipeAmount = 100;
            amount.ImpressionQualified = true;
            db.SaveAmount(amount);

            // Swipes 1 and 2 stay under 3, swipe 3 reaches it and returns true, and swipe 4 is
            // past it and returns false, yet the counter still reaches 4.
            Assert.False(Swipe());
            Assert.False(Swipe());
            Assert.True(Swipe());
            Assert.False(Swipe());
            Assert.Equal(4, db.GetLimits().SwipesPerSwipeMinutesCounter);

            // A swipe after the window ends opens a new one and is its first.
            var limits = db.GetLimits();
            // The date set here works as the window's end: one minute ago has already passed, even
            // though the window lasts 60 minutes.
            limits.SetSwipesPerSwipeMinutesDate(Utils.TimeNow().AddMinutes(-1));
            db.SaveLimits(limits);
            Assert.False(Swipe());
            Assert.Equal(1, db.GetLimits().SwipesPerSwipeMinutesCounter);
            // That was the 5th swipe toward the goal of 6, so nothing is earned yet.
            Assert.Equal(0, db.GetAmount().GetEarnings());

            Assert.False(Swipe());
            Assert.Equal(6, db.GetAmount().SwipeCount);
            // The 6th swipe meets the goal and credits exactly SwipeAmount, 100.
            Assert.Equal(100, db.GetAmount().GetEarnings());
        }
    }
}
