/*
 * Exercises the Android Reminder handler's two schedules, terms re-acceptance and profile
 * completion, by writing reminder stages and due dates into the stored app data, running Handler
 * and inspecting the notifications it posted. Due saves one edit and clears notifications, so each
 * run's notifications are its own. AssertDueInDays allows a one-minute window because the due date
 * is written slightly before the assertion reads the clock.
 */
using System;
using Android.App;
using ObdeTec.Android;
using ObdeTec.Data;
using Xunit;

namespace ObdeTec.Tests
{
    public class ReminderTests
    {
        readonly Reminder reminder = new Reminder();

        static AppData Due(Action<AppData> change)
        {
            var appData = ObdeTecDatabase.Instance().GetAppData();
            change(appData);
            ObdeTecDatabase.Instance().SaveAppData(appData);
            TestPhone.ClearNotifications();
            return appData;
        }

        static void AssertDueInDays(long fileTime, int days)
        {
            // File times are UTC ticks, and the gap from now must fall in [days minus one minute,
            // days]. For example, a date set to now plus 7 days a few seconds earlier gives just
            // under 7 days and passes.
            Assert.InRange(DateTime.FromFileTimeUtc(fileTime) - DateTime.UtcNow, TimeSpan.FromDays(days) - TimeSpan.FromMinutes(1), TimeSpan.FromDays(days));
        }

        [Fact]
        public void TermsRemindersComeAfterOneSevenAndThirtyDaysThenStop()
        {
            TestPhone.NewNumber();
            var profile = ObdeTecDatabase.Instance().GetProfile();
            profile.NeedsToReAcceptTC = true;
            ObdeTecDatabase.Instance().SaveProfile(profile);
            // A stage of -1 is the stopped state the terms schedule also returns to after its last
            // reminder, so only the lock-screen event can start a reminder here.
            Due(a => { a.TermsCompletionReminderStage = -1; a.ProfileCompletionReminderStage = -1; });

            // Turning the lock screen on while the terms wait starts the reminders a day out.
            ObdeTecApplication.Instance().LockScreenOn(TestPhone.Context);
            var appData = ObdeTecDatabase.Instance().GetAppData();
            Assert.Equal(0, appData.TermsCompletionReminderStage);
            AssertDueInDays(appData.TermsCompletionReminderDate, 1);
            TestPhone.ClearNotifications();
            // Nothing is due a day ahead, so this run must post no notification.
            reminder.Handler();
            Assert.Empty(NotificationManager.Active);

            foreach (int days in new[] { 7, 30 })
            {
                // Backdating the due date by a minute makes the reminder due. Each run posts the
                // terms notification and moves the next date 7 days out, then 30.
                Due(a => a.TermsCompletionReminderDate = DateTime.UtcNow.AddMinutes(-1).ToFileTimeUtc());
                reminder.Handler();
                appData = ObdeTecDatabase.Instance().GetAppData();
                AssertDueInDays(appData.TermsCompletionReminderDate, days);
                Assert.Contains(ObdeTec.App.REMIND_ACCEPTED_TC_NOTIFICATION, NotificationManager.Active.Keys);
            }

            // The run after the 30-day reminder still posts a notification but sets the stage back
            // to -1, and a later run posts nothing.
            Due(a => a.TermsCompletionReminderDate = DateTime.UtcNow.AddMinutes(-1).ToFileTimeUtc());
            reminder.Handler();
            Assert.Equal(-1, ObdeTecDatabase.Instance().GetAppData().TermsCompletionReminderStage);
            Assert.Contains(ObdeTec.App.REMIND_ACCEPTED_TC_NOTIFICATION, NotificationManager.Active.Keys);
            TestPhone.ClearNotifications();
            reminder.Handler();
            Assert.Empty(NotificationManager.Active);
        }

        [Fact]
        public void ASurveyReminderWaitsForARunWithoutATermsReminder()
        {
            TestPhone.NewNumber();
            long past = DateTime.UtcNow.AddMinutes(-1).ToFileTimeUtc();
            Due(a =>
            {
                // Both schedules are due in the same run: terms at stage 1 and profile at stage 4.
                a.TermsCompletionReminderStage = 1;
                a.TermsCompletionReminderDate = past;
                a.ProfileCompletionReminderStage = 4;
                a.ProfileCompletionReminderDate = past;
            });

            reminder.Handler();
            // A run posts only the terms reminder and leaves the profile stage untouched. The
            // survey reminder comes on the next run, which moves it to stage 5 with the first
            // "existing" text and the next date 7 days out.
            Assert.Equal(new[] { ObdeTec.App.REMIND_ACCEPTED_TC_NOTIFICATION }, NotificationManager.Active.Keys);
            Assert.Equal(4, ObdeTecDatabase.Instance().GetAppData().ProfileCompletionReminderStage);

            TestPhone.ClearNotifications();
            reminder.Handler();
            var appData = ObdeTecDatabase.Instance().GetAppData();
            Assert.Equal(new[] { ObdeTec.App.REMIND_COMPLETE_SURVEY_NOTIFICATION }, NotificationManager.Active.Keys);
            Assert.Equal(AppConstants.StrUserProfileReminderExisting1, NotificationManager.Active[ObdeTec.App.REMIND_COMPLETE_SURVEY_NOTIFICATION].Text);
            Assert.Equal(5, appData.ProfileCompletionReminderStage);
            AssertDueInDays(appData.ProfileCompletionReminderDate, 7);
        }
    }
}
