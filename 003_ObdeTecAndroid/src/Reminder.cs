/*
 * Issues staged reminder notifications from persisted AppData: first for accepting the terms and
 * conditions, and only when that did not fire in this call, for completing the survey. Each
 * reminder keeps a stage counter and a next-due time stored as UTC file time; when due, it shows a
 * notification, moves the stage on and schedules the next due time. A negative stage switches that
 * reminder off. Handler saves the AppData back after every run, changed or not.
 */
namespace ObdeTec.Android
{
    using ObdeTec.Data;
    using System;

    public class Reminder
    {
        public Reminder()
        {
        }

        /// <summary>
        /// AppData is passed by ref so the helpers' stage and date updates land in the value that
        /// gets saved.
        /// </summary>
        public void Handler()
        {
            AppData appData = ObdeTecDatabase.Instance().GetAppData();

            if (!this.RemindUserToAcceptTermsCondition(ref appData))
            {
                this.RemindUserToCompleteSurvey(ref appData);
            }
            ObdeTecDatabase.Instance().SaveAppData(appData);
        }

        private bool RemindUserToAcceptTermsCondition(ref AppData appData)
        {
            bool result = false;

            // Remind user to accept terms and conditions
            if (appData.TermsCompletionReminderStage >= 0)
            {
                DateTime timeNow = ObdeTec.Utils.TimeNow();
                // The stored value is a UTC file time, written by this class as the next due time.
                DateTime date = DateTime.FromFileTimeUtc(appData.TermsCompletionReminderDate);

                // Strictly later than the due time; the survey check below also fires when equal.
                if (timeNow > date)
                {
                    string notificationString = null;
                    int days = -1;

                    // Stages run 0 to 1 to 2 to -1, with the waits ReminderTime2 and then
                    // ReminderTime3 between them; every stage shows the same text.
                    if (appData.TermsCompletionReminderStage == 0)
                    {
                        ++appData.TermsCompletionReminderStage;
                        days = ObdeTec.App.ReminderTime2;
                        notificationString =
                            AppConstants.StrAppUpdatedNotification;
                    }
                    else if (appData.TermsCompletionReminderStage == 1)
                    {
                        ++appData.TermsCompletionReminderStage;
                        days = ObdeTec.App.ReminderTime3;

                        notificationString =
                             AppConstants.StrAppUpdatedNotification;
                    }
                    else if (appData.TermsCompletionReminderStage == 2)
                    {
                        // Final stage: days stays -1, so the stored date is a day before now, but
                        // the -1 stage stops any further reminder.
                        appData.TermsCompletionReminderStage = -1;
                        notificationString =
                                  AppConstants.StrAppUpdatedNotification;
                    }

                    // Stages that match none of the branches leave the date unchanged and report
                    // false, so the survey reminder can still run.
                    if (notificationString != null)
                    {
                        appData.TermsCompletionReminderDate =
                            timeNow.AddDays(days).ToFileTimeUtc();

                        ObdeTec.App.AndroidNotification.Invoke(AppConstants.StrObdeTec,
                           notificationString, false, ObdeTec.App.REMIND_ACCEPTED_TC_NOTIFICATION);

                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Two ladders share one stage counter: the new-user stages
        /// ProfileCompletionReminderNewUser, 1 and 2, and the existing-user stages
        /// ProfileCompletionReminderExistingUser, 5 and 6, each ending at -1.
        /// </summary>
        private void RemindUserToCompleteSurvey(ref AppData appData)
        {
            if (appData.ProfileCompletionReminderStage >= 0)
            {
                int days = -1;
                DateTime timeNow = ObdeTec.Utils.TimeNow();
                DateTime date = DateTime.FromFileTimeUtc(appData.ProfileCompletionReminderDate);

                if (timeNow >= date)
                {
                    string notificationString = null;
                    string displayString = null;

                    if (appData.ProfileCompletionReminderStage == ObdeTec.App.ProfileCompletionReminderNewUser)
                    {
                        notificationString =
                            AppConstants.StrUserProfileReminderNew1;
                        days = ObdeTec.App.ReminderTime2;
                        appData.ProfileCompletionReminderStage += 1;
                    }
                    else if (appData.ProfileCompletionReminderStage == 1)
                    {
                        notificationString =
                            AppConstants.StrUserProfileReminderNew2;
                        days = ObdeTec.App.ReminderTime3;
                        appData.ProfileCompletionReminderStage += 1;
                    }
                    else if (appData.ProfileCompletionReminderStage == 2)
                    {
                        notificationString =
                            AppConstants.StrUserProfileReminderNew3;
                        appData.ProfileCompletionReminderStage = -1;
                    }
                    else if (appData.ProfileCompletionReminderStage == ObdeTec.App.ProfileCompletionReminderExistingUser) // After a new user completes the survey the stage is set afterwards
                    {
                        notificationString =
                            AppConstants.StrUserProfileReminderExisting1;
                        days = ObdeTec.App.ReminderTime2;
                        appData.ProfileCompletionReminderStage += 1;

                        // Existing-user reminders are also shown as a lock-screen message, not
                        // just as a notification.
                        displayString = notificationString;
                    }
                    else if (appData.ProfileCompletionReminderStage == 5)
                    {
                        notificationString =
                            AppConstants.StrUserProfileReminderExisting2;
                        days = ObdeTec.App.ReminderTime3;
                        appData.ProfileCompletionReminderStage += 1;

                        displayString = notificationString;
                    }
                    else if (appData.ProfileCompletionReminderStage == 6)
                    {
                        notificationString =
                            AppConstants.StrUserProfileReminderExisting3;
                        appData.ProfileCompletionReminderStage = -1;

                        displayString = notificationString;
                    }
                    

                    // As with terms, the next due time is now plus days, so after a final stage it
                    // is one day in the past.
                    if (notificationString != null)
                    {
                        appData.ProfileCompletionReminderDate =
                            timeNow.AddDays(days).ToFileTimeUtc();

                        ObdeTec.App.AndroidNotification.Invoke(AppConstants.StrObdeTec,
                               notificationString, false, ObdeTec.App.REMIND_COMPLETE_SURVEY_NOTIFICATION);
                    }

                    if (displayString != null)
                    {
                        // Custom lock-screen content is flushed before the message is shown.
                        LockScreenController.FlushCustomContent();
                        LockScreenController.ShowLockScreenMessage(displayString, null, false, true);
                    }
                }
            }
        }
    }
}
