/*
 * Checks the date and money helpers in Utils with fixed UTC times, so the results depend on
 * neither the clock nor the time zone.
 */
using System;
using ObdeTec;
using Xunit;

namespace ObdeTec.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void EarningsCyclesAreWholeMonthsFromTheSignUpDay()
        {
            var signUp = new DateTime(2026, 1, 31, 10, 0, 0, DateTimeKind.Utc);
            var firstEnd = new DateTime(2026, 2, 28, 10, 0, 0, DateTimeKind.Utc);
            var secondEnd = new DateTime(2026, 3, 31, 10, 0, 0, DateTimeKind.Utc);

            // The first cycle starts at sign-up; a short month doesn't move the later cycle ends.
            Assert.Equal(signUp, Utils.GetStartEarningDate(signUp, firstEnd));
            // Sign-up falls on a 31st and the next month has 28 days; at exactly the first end,
            // the end date returned is the following one, back on the 31st, so an end instant
            // belongs to the next cycle.
            Assert.Equal(secondEnd, Utils.GetEarningsEndDate(signUp, firstEnd));
            Assert.Equal(firstEnd, Utils.GetStartEarningDate(signUp, secondEnd));
            // The next cycle starts where the current one ends (SettingPage, SwipeAndSavePage).
            Assert.Equal(secondEnd, Utils.GetStartEarningDate(signUp, Utils.GetEarningsEndDate(signUp, secondEnd)));
        }

        [Fact]
        public void OnPaceWhenTheCountKeepsUpWithTheGoalOverTheCycle()
        {
            var start = new DateTime(2026, 3, 1, 0, 0, 0, DateTimeKind.Utc);
            var end = start.AddDays(30);

            // Halfway through 30 days, 50 of 100 is on pace and 49 is not; after the end even 99
            // fails.
            Assert.True(Utils.IsOnPace(100, 50, start, end, start.AddDays(15)));
            Assert.False(Utils.IsOnPace(100, 49, start, end, start.AddDays(15)));
            Assert.False(Utils.IsOnPace(100, 99, start, end, end.AddDays(1)));
        }

        [Fact]
        public void AmountsAreCentsShownAsDollars()
        {
            // Input is in cents: GetStringFromAmount shows two decimals, while the NoZero form
            // drops .00 for whole dollars and keeps $0.05.
            Assert.Equal("$1.50", Utils.GetStringFromAmount(150));
            Assert.Equal("$2.00", Utils.GetStringFromAmount(200));
            Assert.Equal("$2", Utils.GetStringFromAmountNoZero(200));
            Assert.Equal("$0.05", Utils.GetStringFromAmountNoZero(5));
        }
    }
}
