/*
 * Keeps the device's reward bookkeeping in one shared ClientLog: terms acceptance, lock-screen
 * swipes, videos, surveys, impression history, and the roll-over of savings when an earnings
 * period ends. Methods read and write Profile, Amount, Limit, AppData and ImpressionHistory rows
 * through ObdeTecDatabase.Instance(); those rows are the state they share. Where server data is
 * needed they await the BririNix and AzureHelper calls. AcceptTermsConditionAsync or
 * RestoreDataFromServer seeds the local rows from the server, the Increment methods and
 * CanWatchVideo count activity inside rule-driven time windows, and CheckEndEarningsDateAsync
 * closes a period through UpdateTotalSavings. Init must supply an IBuddyHelper before the
 * Send...ToBuddyAsync methods are used.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Collections.Generic;
using pelsarel;
using Newtonsoft.Json;

namespace ObdeTec
{
    /// <summary>
    /// Callers go through Instance() rather than the public constructor, so they all share the one
    /// object that holds buddyHelper.
    /// </summary>
    public class ClientLog 
    {
        /// <summary>
        /// Created lazily by Instance() and cleared by Destroy().
        /// </summary>
        private static ClientLog instance;

        public bool RestoreInProgress;
        public static object locker = new Object();

        /// <summary>
        /// Guards creation in Instance() only; no other member of this class locks on it.
        /// </summary>
        private static object syncRoot = new Object();
        /// <summary>
        /// Set by Init. LoginBuddy and LogoutBuddy tolerate a null value, but
        /// SendMetricToBuddyAsync and SendMetaDataToBuddyAsync call it without a null check.
        /// </summary>
        IBuddyHelper buddyHelper;

        public ClientLog()
        {
            
        }

		/// <summary>
		/// Double-checked creation. The outer test skips the lock once the object exists, and the
		/// inner test stops two threads that both saw null from each building an object.
		/// </summary>
		public static ClientLog Instance()
		{
            if (instance == null)
            {
                lock (syncRoot)
				{
                    if (instance == null)
                        instance = new ClientLog();
                }
            }
            return instance;
        }

        /// <summary>
        /// Drops the shared object. The next Instance() call builds a fresh one whose buddyHelper
        /// is null until Init runs again.
        /// </summary>
        public static void Destroy()
        {
            instance = null;
        }

        public void Init(IBuddyHelper buddyHelper)
        {
            this.buddyHelper = buddyHelper;
        }

        /// <summary>
        /// Result of AcceptTermsConditionAsync. Defaults are -1 and false; on success
        /// SubscriberStatus holds the profile's SubscriberState and IsNewAccount shows whether the
        /// new-account branch ran.
        /// </summary>
        public class TermsConditionAcceptResult
        {
            public TermsConditionAcceptResult()
            {
                SubscriberStatus = -1;
                IsNewAccount = false;
            }
            public int SubscriberStatus { get; set; }
            public bool IsNewAccount { get; set; }
        }

        /// <summary>
        /// Called when user accepts T&C form.
        /// Updates SignUpStartDate & TCAcceptedVersion & IsNewUser
        /// </summary>
        public async Task<TermsConditionAcceptResult> AcceptTermsConditionAsync()
        {
            // Any thrown exception and every failed step below end in null, so callers cannot tell
            // which step failed. A non-null result means the profile now records the server
            // TCVersion, except the suspended early return, which saves nothing locally.
            try
            {
                TermsConditionAcceptResult term = new TermsConditionAcceptResult();
                // check server rules version  
                Data.Rules rules = await AzureHelper.GetRulesFromServer();

                // Without server rules there is no TCVersion to record, so acceptance is
                // abandoned.
                if (rules == null)
                {
                    return null;
                }

                // If the server holds a migration record for App.PhoneNumber, it must reach
                // STATE_COMPLETE before the profile is touched. A null result or any other state
                // aborts with null.
                BririNix.NumberMigrate numMigration = await BririNix.NumberMigrate.Get(App.PhoneNumber);

                if (numMigration != null)
                {
                    BririNix.NumberMigrate migrated = await BririNix.NumberMigrate.MigrateNumber(numMigration.Id);

                    if (migrated == null || migrated.State != BririNix.NumberMigrate.STATE_COMPLETE)
                    {
                        return null;
                    }
                }

                // A local TCAcceptedVersion of 0 means terms were never accepted on this device,
                // which takes the full setup path below. Otherwise the else branch only refreshes
                // the acceptance date and version.
                Data.Profile p = ObdeTecDatabase.Instance().GetProfile();

                if (p.TCAcceptedVersion == 0)
                {
                    // find profile here in profile table
                    BririNix.Profile profile = await BririNix.Profile.Get();
                    if (profile == null)
                    {
                        return null;
                    }

                    // Creating the customer profile and fetching the settings-category messages
                    // both happen before any local profile or amount write below. A failure here
                    // therefore returns null without those writes.
                    if (await AzureHelper.CreateCustomerProfile() == false)
                    {
                        return null;
                    }

                    try
                    {
                        await MessageController.Instance().GetMessages(pelsarel.Messages.CategorySettings);
                    }
                    catch (Exception)
                    {
                        return null;
                    }

                    // profile exists in the service or might be convert from a phone number
                    if (profile.SubscriberState == PaymentUtils.Subscriber.Suspended.ID)
                    {
                        // A suspended subscriber gets its state back with no local saves, no lock
                        // screen, and none of the metric or reminder steps below.
                        term.SubscriberStatus = profile.SubscriberState;
                        return term;
                    }
                    else if(profile.TCAccepedVersion == 0)
                    {
                        // new phone number and no profile or it has been edited
				        term.IsNewAccount = true;
				        // Server TCAccepedVersion is 0, so the account is treated as new. The
				        // local profile is filled field by field from the server profile, and the
				        // acceptance date is set to the sign-up start date.
				        p.PhoneNumber = App.PhoneNumber;
                        p.SignUpStartDate = profile.StartDate;
                        p.EarningsEndDate = profile.ServerEarningsEndDate;
				        p.SubscriberState = profile.SubscriberState;
                        p.ProfileState = profile.ProfileState;
				        p.TCAcceptedDate = p.SignUpStartDate;
                        p.TCAcceptedVersion = rules.TCVersion;
				        p.NeedsToReAcceptTC = false;

                        // The row GetAmount returns starts the period with the rules' swipe goal
                        // and credit; its other fields are left as they were.
                        Data.Amount amount = ObdeTecDatabase.Instance().GetAmount();
                        amount.EarningsEndDate = p.EarningsEndDate;
                        amount.SwipeGoal = rules.SwipeGoal;
                        amount.LockScreenCredit = rules.LockScreenCredit;
                        ObdeTecDatabase.Instance().SaveAmount(amount, true);

                        ObdeTecDatabase.Instance().SaveProfile(p);
                        ObdeTecDatabase.Instance().SaveLockScreenMessage(new Data.LockScreenMessage(AppConstants.StrLockWelcome, 0, null));
				        
                        ClientLog.Instance().RecordMetric(AppConstants.MetricFirstRun, null);
				    } 
				    else {
                        term.IsNewAccount = false;

                        // Awaited before the Reset below; moving it after Reset would run it
                        // against a wiped database.
                        await AzureHelper.SendAmounts();
					    // Existing customer
                        // start with a fresh db
                        ObdeTecDatabase.Instance().Reset();

                        // p was read before Reset and is saved again after it, so the server
                        // profile copied in by Set is written back after the wipe.
                        p.Set(profile);
                        p.SetTCAcceptedDate(Utils.TimeNow());
                        p.TCAcceptedVersion = rules.TCVersion;
                        p.NeedsToReAcceptTC = false;
                        ObdeTecDatabase.Instance().SaveProfile(p);

                        // Each non-null server amount becomes a row from GetNewAmount. Afterwards
                        // the two Patch methods give the GetAmount row a swipe goal if its goal is
                        // 0, and copy that row's non-zero end date into the profile.
                        List<BririNix.Amount> listOfAmounts = await BririNix.Amount.GetAll();
                        if (listOfAmounts != null)
                        {
                            foreach (BririNix.Amount amount in listOfAmounts)
                            {
                                if (amount != null)
                                {
                                    Data.Amount current = ObdeTecDatabase.Instance().GetNewAmount();
                                    current.Set(amount);
                                    ObdeTecDatabase.Instance().SaveAmount(current);
                                }
                            }

                            PatchToFixSwipeGoalBug();
                            PatchToFixEarningsEndDate();
                        }

                        // With no server amounts (null or an empty list), the GetAmount row is
                        // seeded from the rules the same way as for a new account.
                        if (listOfAmounts == null || listOfAmounts.Count == 0)
                        {
						    Data.Amount amount = ObdeTecDatabase.Instance().GetAmount();
						    amount.EarningsEndDate = p.EarningsEndDate;
                            amount.SwipeGoal = rules.SwipeGoal;
                            amount.LockScreenCredit = rules.LockScreenCredit;
                            ObdeTecDatabase.Instance().SaveAmount(amount, true);
                        }

                        // Limits and impression history are restored only on Android, matching the
                        // Android-only lock-screen methods in this class.
                        if (Device.OS == TargetPlatform.Android)
					    {
                            BririNix.Limit limit = await BririNix.Limit.Get();
                            if(limit != null)
                            {
                                // Server limits are applied only when a local Limit row already
                                // exists; none is created here.
                                Data.Limit cur = ObdeTecDatabase.Instance().GetLimits();
                                if (cur != null)
                                {
                                    cur.Set(limit);
                                    ObdeTecDatabase.Instance().SaveLimits(cur);
                                }

                            }

                            List<BririNix.ImpressionHistory> impressions = await BririNix.ImpressionHistory.GetAll();
                            if(impressions != null)
                            {
                                foreach(BririNix.ImpressionHistory impression in impressions)
                                {
                                    Data.ImpressionHistory hist = ObdeTecDatabase.Instance().InsertImpressionHistoryRow();
                                    hist.Set(impression);
                                    ObdeTecDatabase.Instance().SaveImpressionHistory(hist);
                                }
                            }
					    }
                    }

                    // Suspended subscribers get no lock screen. The argument means only existing
                    // accounts call App.EnableLockScreen(true); for a new account
                    // LockScreenTurnedOn only sets the credit and progress dates.
                    if (p.SubscriberState != PaymentUtils.Subscriber.Suspended.ID)
                    {
                        // turn lock screen back on
                        LockScreenTurnedOn(term.IsNewAccount == false);
                    }
                }
                else
                {
                    // Re-acceptance on a device that already accepted: only the date, version and
                    // re-accept flag change, with no server profile read.
                    p.SetTCAcceptedDate(Utils.TimeNow());
                    p.TCAcceptedVersion = rules.TCVersion;
                    p.NeedsToReAcceptTC = false;
                    ObdeTecDatabase.Instance().SaveProfile(p);
                }

                // The JSON is built by hand; both dates use MM/dd/yy with a two-digit year.
                ClientLog.Instance().RecordMetric(AppConstants.MetricTermsAccepted, "{\"start\":\"" + p.GetSignUpStartDate().ToString("MM/dd/yy") + "\",\"TCAcceptedDate\":\"" + p.GetTCAcceptedDate().ToString("MM/dd/yy") + "\"}");


                // Optional hook on App; skipped when it is null.
                if (App.ActionAllBackgroundTasks != null)
                {
                    App.ActionAllBackgroundTasks();
                }

			    // Both terms-reminder fields are set to -1 once terms are accepted. A
			    // profile-completion reminder is scheduled App.ReminderTime1 days ahead only while
			    // DOB is still -1, with a different stage for new and existing accounts.
			    Data.AppData appData = ObdeTecDatabase.Instance().GetAppData();
			    appData.TermsCompletionReminderStage = -1;
			    appData.TermsCompletionReminderDate = -1;
                if (p.DOB == -1)
                {
                    appData.ProfileCompletionReminderDate = DateTime.Now.AddDays(App.ReminderTime1).ToFileTimeUtc();
                    appData.ProfileCompletionReminderStage = term.IsNewAccount == true ? App.ProfileCompletionReminderNewUser : App.ProfileCompletionReminderExistingUser;
                }

                ObdeTecDatabase.Instance().SaveAppData(appData);

                // In the branches that reach here, this is the local profile's SubscriberState
                // after the updates above.
                term.SubscriberStatus = p.SubscriberState;
                return term;
            }
            catch (Exception)
            {

            }
            return null;
        }

        /// <summary>
        /// Check if user was re-activated from being suspended
        /// </summary>
        /// <returns>New Suspend state</returns>
        public async Task<int> SubscriberCheck()
        {
            // Returns -1 when terms were never accepted locally or the server profile can't be
            // fetched. Otherwise it returns the server's SubscriberState; the local profile is
            // saved without copying that value in.
            Data.Profile p = ObdeTecDatabase.Instance().GetProfile();
            if (p.TCAcceptedVersion == 0)
            {
                return -1;
            }
            else
            {
                BririNix.Profile profile = await BririNix.Profile.Get();
                if (profile == null)
                {
                    return -1;
                }
                else
                {
                    ObdeTecDatabase.Instance().SaveProfile(p);
                    return profile.SubscriberState;
                }
            }
        }

        // this function can be called after the user has accepted the PollFish terms
        public void AcceptPollFishTermsCondition()
        {
            // Records acceptance of the second terms set (the PFTC fields). The date is now and
            // the version comes from the locally stored rules, with no server call.
            Data.Profile p = ObdeTecDatabase.Instance().GetProfile();
            Data.Rules rules = ObdeTecDatabase.Instance().GetRules();
            p.SetPFTCAcceptedDate(Utils.TimeNow());
            p.PFTCAcceptedVersion = rules.PollFishTCVersion;
            ObdeTecDatabase.Instance().SaveProfile(p);
        }

        /// <summary>
        /// Closes an earnings period. It refreshes impression qualification, credits the finished
        /// period into TotalSavings, opens a new amount row, moves the end date and resets
        /// lock-screen progress. If server rules can't be fetched, only the qualification check
        /// runs. In this class it is called only from CheckEndEarningsDateAsync.
        /// </summary>
        private async Task UpdateTotalSavings(DateTime dtNow)
        {

            // we really only need to check this when there is a change in swipeAmount or
            // videoAmount, so this should be ok for now if really far off

            QualifiesBasedOnImpressionHistory();

            Data.Rules rules = await AzureHelper.GetRulesFromServer();
            if (rules != null)
            {
                Data.Profile p = ObdeTecDatabase.Instance().GetProfile();
                Data.Amount amounts = ObdeTecDatabase.Instance().GetAmount();
                Data.AppData appData = ObdeTecDatabase.Instance().GetAppData();

                // The next end date is computed before anything is saved. It is used both for the
                // cycle-complete message and as the new period's end date.
                DateTime dtEarningsEnds = Utils.GetEarningsEndDate(p.GetSignUpStartDate(), p.GetEarningsEndDate());

                // Swipe credit is paid only if the period was pre-credited (SwipeAmount > 0) and
                // the goal was met. Example with goal 20 and a pre-credit: 25 swipes pay
                // LockScreenCredit, 15 swipes pay 0.
                if (amounts.SwipeAmount > 0 && amounts.SwipeCount >= amounts.SwipeGoal)
                {
                    amounts.SwipeAmount = amounts.LockScreenCredit;
                }
                else
                {
                    amounts.SwipeAmount = 0;
                }
                
                // Example: survey 100 + swipe 200 + video 50 adds 350 to TotalSavings. With all
                // three at 0, no message, notification or metric is produced.
                int totalSaved = amounts.SurveyAmount + amounts.SwipeAmount + amounts.VideoAmount;
                p.TotalSavings += totalSaved;
				
                // leave a message for a bill cycle end
                if (totalSaved > 0)
                {
                    // dt is the end of the period just finished; it is read before
                    // SetEarningsEndDate moves the end date below.
                    DateTime dt = p.GetEarningsEndDate();

					ObdeTecDatabase.Instance().SaveLockScreenMessage(new Data.LockScreenMessage(String.Format(AppConstants.StrLockSaveCycleComplete, Utils.GetStringFromAmount(totalSaved)), dtEarningsEnds.Date.ToFileTimeUtc(), null));
					if (App.AndroidNotification != null)
					{
						App.AndroidNotification(AppConstants.StrBillCycleEndTitle, String.Format(AppConstants.StrBillCycleEndBody, Utils.GetStringFromAmount(totalSaved), Utils.GetShortDate(dt)), false, App.END_BILL_CYCLE_NOTIFICATION);
					}
                    ClientLog.Instance().RecordMetric(AppConstants.MetricBillCycleComplete,
                        "{\"saved\":\"" + totalSaved.ToString() + "\",\"qualified\":\"" + (amounts.SwipeAmount > 0 ? "true" : "false") + "\",\"date\":\"" + dt.ToString("MM/dd/yyyy") + "\"}");
                }

				// The new-cycle message is saved on every roll-over, after any cycle-complete
				// message.
				ObdeTecDatabase.Instance().SaveLockScreenMessage(new Data.LockScreenMessage(AppConstants.StrLockCycleStarts, Utils.TimeNow().Date.ToFileTimeUtc(), null));
                // A fresh row for the new period, carrying the new end date and the current rules'
                // goal and credit.
                amounts = ObdeTecDatabase.Instance().GetNewAmount();
                amounts.SetEarningsEndDate(dtEarningsEnds);
                amounts.SwipeGoal = rules.SwipeGoal;
                amounts.LockScreenCredit = rules.LockScreenCredit;

                ObdeTecDatabase.Instance().SaveAmount(amounts, true);

                p.SetEarningsEndDate(dtEarningsEnds);
                ObdeTecDatabase.Instance().SaveProfile(p);

                // put in the data for the new period
                if (appData.LockScreenOn)
                {
                    // With the lock screen still on, the new period is pre-credited at once, so
                    // meeting the swipe goal pays out at its end.
                    amounts = ObdeTecDatabase.Instance().GetAmount();
                    amounts.SwipeAmount = amounts.LockScreenCredit;
                    ObdeTecDatabase.Instance().SaveAmount(amounts, true);
                    
                }

				
                // Both progress dates are set to 0 rather than -1, because
                // SetLockScreenProgressDates skips any field holding -1. This forces both to be
                // recomputed for the new period.
                p.LockScreenOffDate = 0;
                appData.LockScreenHalfWayDate = appData.LockScreenNearEndDate = 0;
                SetLockScreenProgressDates(appData, p.GetSignUpStartDate(), p.GetEarningsEndDate());

				// Lock screen off: notify the user, and restart the off date from now, since it
				// was zeroed above.
				if (!appData.LockScreenOn)
				{
					if (App.AndroidNotification != null)
                    {
						App.AndroidNotification(AppConstants.StrLockScreenIsOffTitle, String.Format(AppConstants.StrLockScreenIsOffBody, Utils.GetStringFromAmountNoZero(amounts.LockScreenCredit)), false, App.LOCKSCREEN_OFF_NOTIFICATION);
                    }
                    p.SetLockScreenOffDate(Utils.TimeNow());
				}

                ObdeTecDatabase.Instance().SaveProfile(p);
				ObdeTecDatabase.Instance().SaveAppData(appData);

                ObdeTecDatabase.Instance().DataChanged();
            }
        }

		/// <summary>
		/// A field holding -1 is treated as disabled and left alone. Half-way is earnings start
		/// plus half the whole days to dtEnd; for example 31.5 days gives (int)31 / 2 = 15 days.
		/// Near-end is five days before dtEnd. Both are stored as UTC file times. Exceptions are
		/// swallowed, leaving any field not yet written unchanged.
		/// </summary>
		private void SetLockScreenProgressDates(Data.AppData appData, DateTime dtStart, DateTime dtEnd)
		{
            try
            {
                if (appData.LockScreenHalfWayDate != -1)
				{
					DateTime dtEarningsStart = Utils.GetStartEarningDate(dtStart, dtEnd);
                    int days = (int)(dtEnd - dtEarningsStart).TotalDays / 2;
                    appData.LockScreenHalfWayDate = dtEarningsStart.AddDays(days).ToFileTimeUtc();
				}
				if (appData.LockScreenNearEndDate != -1)
				{
					appData.LockScreenNearEndDate = dtEnd.AddDays(-5).ToFileTimeUtc();
				}
            }
            catch (Exception)
            {

            }
		}

        /// <summary>
        /// Android only. The off date is set only while it is 0, so repeated calls keep the first
        /// time. Zeroing SwipeAmount means UpdateTotalSavings pays no swipe credit for the period
        /// unless LockScreenTurnedOn credits it again.
        /// </summary>
        public void LockScreenTurnedOff()
        {
            if (Device.OS == TargetPlatform.Android)
            {
				Data.Profile p = ObdeTecDatabase.Instance().GetProfile();

                if (p.LockScreenOffDate == 0)
                {
                    p.SetLockScreenOffDate(Utils.TimeNow());
                    ObdeTecDatabase.Instance().SaveProfile(p);
                }
                

                App.EnableLockScreen(false);

                Data.Amount amounts = ObdeTecDatabase.Instance().GetAmount();
                amounts.SwipeAmount = 0;
                ObdeTecDatabase.Instance().SaveAmount(amounts, true);
                ObdeTecDatabase.Instance().DataChanged();
            }
        }

		/// <summary>
		/// Android only. enableLockScreen controls only the App.EnableLockScreen(true) call;
		/// crediting still happens when it is false. Eligibility needs both CanEarnLockScreenReward
		/// and the amount row's ImpressionQualified. If eligible, SwipeAmount is pre-credited and
		/// progress dates are recomputed. If not, both dates become -1, so they stay skipped until
		/// UpdateTotalSavings resets them to 0.
		/// </summary>
		public void LockScreenTurnedOn(bool enableLockScreen)
        {
            if (Device.OS == TargetPlatform.Android)
            {
                Data.Profile p = ObdeTecDatabase.Instance().GetProfile();
                Data.Amount amounts = ObdeTecDatabase.Instance().GetAmount();
                bool cancreditLockScreen = p.CanEarnLockScreenReward();
                // check eligibitity
                cancreditLockScreen = cancreditLockScreen && amounts.ImpressionQualified;

                if (enableLockScreen)
                {
                    App.EnableLockScreen(true);
                }

                Data.AppData appData = ObdeTecDatabase.Instance().GetAppData();

                if (cancreditLockScreen)
                {
                    amounts.SwipeAmount = amounts.LockScreenCredit;

                    ObdeTecDatabase.Instance().SaveAmount(amounts, true);

					SetLockScreenProgressDates(appData, p.GetSignUpStartDate(), p.GetEarningsEndDate());
                }
				else
				{
					appData.LockScreenHalfWayDate = appData.LockScreenNearEndDate = -1;
				}


                ObdeTecDatabase.Instance().SaveAppData(appData);
                ObdeTecDatabase.Instance().DataChanged();
            }
        }

        /// <summary>
        /// Also raises the per-window counter that CanWatchVideo compares with
        /// VideosPerVideoMinutes. value is added as given; the limit is not checked here.
        /// </summary>
        public void IncrementVideoAmount(int value)
        {
            Data.Limit limits = ObdeTecDatabase.Instance().GetLimits();
            limits.VideoPerVideoMinutesCounter++;
            ObdeTecDatabase.Instance().SaveLimits(limits, true);

            Data.Amount amounts = ObdeTecDatabase.Instance().GetAmount();
            amounts.VideoAmount += value;
            amounts.VideoCount++;
            ObdeTecDatabase.Instance().SaveAmount(amounts, true);
            ObdeTecDatabase.Instance().DataChanged();
        }

        // return true if we qualify for the new lock screen
        public bool IncrementSwipeCount()
        {
            // Once SwipeCount reaches SwipeGoal, every swipe shows the wallpaper and the rate
            // window is left alone. Below the goal, swipes are counted in a window of
            // SwipeMinutes. With SwipesPerSwipeMinutes 3: swipes 1 and 2 show the wallpaper, swipe
            // 3 returns true and shows none, and swipe 4 shows none and returns false. The first
            // swipe after the window ends restarts the count at 1 and shows the wallpaper.
            bool haveQualified = false;
            bool showWallPaper = false;
            bool fLimitsChanged = false;

            Data.Rules rules = ObdeTecDatabase.Instance().GetRules();

            Data.Amount amounts = ObdeTecDatabase.Instance().GetAmount();

            if (amounts.SwipeCount >= amounts.SwipeGoal)
            {
                showWallPaper = true;
            }
            else
            {
                Data.Limit limits = ObdeTecDatabase.Instance().GetLimits();
                // A date of 0 means no window has been opened yet. One is opened at now +
                // SwipeMinutes, and this swipe is then counted inside it.
                if (limits.SwipesPerSwipeMinutesDate == 0)
                {
                    limits.SetSwipesPerSwipeMinutesDate(Utils.TimeNow().AddMinutes(rules.SwipeMinutes));
                    fLimitsChanged = true;
                }

                if (Utils.TimeNow() <= limits.GetSwipesPerSwipeMinutesDate())
                {
                    limits.SwipesPerSwipeMinutesCounter++;
                    if (limits.SwipesPerSwipeMinutesCounter == rules.SwipesPerSwipeMinutes)
                    {
                        haveQualified = true;
                    }

                    if (limits.SwipesPerSwipeMinutesCounter < rules.SwipesPerSwipeMinutes)
                    {
                        showWallPaper = true;
                    }

                    fLimitsChanged = true;
                }
                else
                {
                    showWallPaper = true;
                    fLimitsChanged = true;
                    limits.SwipesPerSwipeMinutesCounter = 1;
                    limits.SetSwipesPerSwipeMinutesDate(Utils.TimeNow().AddMinutes(rules.SwipeMinutes));
                }

                if (fLimitsChanged)
                {
                    ObdeTecDatabase.Instance().SaveLimits(limits,true);
                }
            }

            // Only swipes that showed the wallpaper are logged as impressions, and the logging
            // runs on a background task.
            if(showWallPaper == true)
            {
                IncrementImpressionHistory();
            }

            // SwipeCount rises on every call, whether or not the wallpaper was shown or the goal
            // was already met.
            amounts.SwipeCount++;

            ObdeTecDatabase.Instance().SaveAmount(amounts, true);
            ObdeTecDatabase.Instance().DataChanged();
            App.LogMessage("ClientLog", "LockCount="+amounts.SwipeCount.ToString(), false);

            return haveQualified;
        }

        /// <summary>
        /// SurveyAmount is part of the total that UpdateTotalSavings credits at period end.
        /// </summary>
        public void IncrementSurveyAmount(int value)
        {
            Data.Amount amounts = ObdeTecDatabase.Instance().GetAmount();
            amounts.SurveyAmount += value;
            amounts.SurveyCount++;
            ObdeTecDatabase.Instance().SaveAmount(amounts, true);
            ObdeTecDatabase.Instance().DataChanged();
        }


        /// <summary>
        /// Returns null when the server time can't be fetched; the caller in this class wraps the
        /// call in try/catch.
        /// </summary>
        public async Task<DateTime?> GetDateTime()
        {
            // try to get server time
            BririNix.ServerTime server = await BririNix.ServerTime.Get();

            if (server == null)
            {
                return null;
            }
            else
            {
                return server.ServerUtcTime;
            }
        }

        // Called in the VideoView whenever the user signals it is time to check end date
        public async Task CheckEndEarningsDateAsync()
        {
            // Nothing happens until both TCAcceptedDate and EarningsEndDate are non-zero.
            Data.Profile profile = ObdeTecDatabase.Instance().GetProfile();

            if (profile.TCAcceptedDate != 0 && profile.EarningsEndDate != 0)
            {
                DateTime dtEnd = profile.GetEarningsEndDate();
                // The comparison uses midnight of the end day. The device clock must reach that
                // day first, and then server time must agree before the period is closed, so the
                // device clock alone never ends it.
                DateTime dtEnding = dtEnd.Date;
                DateTime dtDeviceTime = Utils.TimeNow();
                bool endIt = false;
                // at least get past the day
                // eventually this could evolve as to when the "new " bill cycle get set up
                if (dtDeviceTime >= dtEnding)
                {
                    // A failure of the server time call or of UpdateTotalSavings is swallowed, and
                    // endIt stays false.
                    try
                    {
                        DateTime? dt = await GetDateTime();

                        if (dt != null && dt >= dtEnding)
                        {
                            await UpdateTotalSavings(dt.Value);
                            endIt = true;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                if (endIt == true)
                {
                    ObdeTecDatabase.Instance().DataChanged();
                }
            }
        }

        #region "Log Functions for Metrics"

        /// <summary>
        /// Synchronous: it only queues the metric in the local database with the given flags.
        /// </summary>
        public void RecordMetric(string key, string json, Data.Metric.eFlags flags = Data.Metric.eFlags.SendBuddy)
        {
            // json may be null, as the first-run and reset metrics here pass; flags default to
            // SendBuddy.
            Data.Metric metric = new Data.Metric();
            metric.Key = key;
            metric.Data = json;
            metric.Flags = flags;
            ObdeTecDatabase.Instance().RecordMetric(metric);
        }

        public void RecordMetaData(string key, string json)
        {
            Data.MetaData metaData = new Data.MetaData();
            metaData.Key = key;
            metaData.Data = json;
            ObdeTecDatabase.Instance().RecordMetaData(metaData);
        }

        /// <summary>
        /// Sends directly through buddyHelper with the caller's timestamp; this method queues
        /// nothing locally.
        /// </summary>
        public async Task<bool> SendMetricToBuddyAsync(string key, string json, DateTime dt)
        {
            return await buddyHelper.RecordMetricAsync(key, json, dt);
        }

        public async Task<bool> SendMetaDataToBuddyAsync(string key, string json, DateTime dt)
        {
            return await buddyHelper.RecordMetaDataAsync(key, json, dt);
        }

        public void LogoutBuddy()
        {
			if (buddyHelper != null)
			{
				buddyHelper.LogOut();
			}
        }

        public void LoginBuddy()
        {
			if (buddyHelper != null)
			{
				buddyHelper.Login();
			}
        }

        #endregion
        #region "video optins"
        /// <summary>
        /// Checks the video window and, when needed, opens or renews it; the counter it compares is
        /// raised by IncrementVideoAmount. Inside the window, watching is allowed while the counter
        /// is below VideosPerVideoMinutes, so a limit of 3 allows counters 0, 1 and 2. After the
        /// window ends the counter goes to 0, a new VideoMinutes window opens, and true is
        /// returned. Limits are saved only when the window changed.
        /// </summary>
        public bool CanWatchVideo()
        {

            Data.Rules rules = ObdeTecDatabase.Instance().GetRules();


            bool fLimitsChanged = false;
            bool canWatchVideo = false;
            

            Data.Limit limits = ObdeTecDatabase.Instance().GetLimits();
            if (limits.VideosPerVideoMinutesDate == 0)
            {
                limits.SetVideosPerVideoMinutesDate(Utils.TimeNow().AddMinutes(rules.VideoMinutes));
                fLimitsChanged = true;
            }

            if (Utils.TimeNow() <= limits.GetVideosPerVideoMinutesDate())
            {
                if (limits.VideoPerVideoMinutesCounter < rules.VideosPerVideoMinutes)
                {
                    canWatchVideo = true;
                }
            }
            else
            {
                canWatchVideo = true;
                fLimitsChanged = true;
                limits.VideoPerVideoMinutesCounter = 0;
                limits.SetVideosPerVideoMinutesDate(Utils.TimeNow().AddMinutes(rules.VideoMinutes));
            }

            if (fLimitsChanged)
            {
                ObdeTecDatabase.Instance().SaveLimits(limits, true);
            }

            return canWatchVideo;
        }

        #endregion video optins

        #region impression history


        /// <summary>
        /// Fire-and-forget on a thread-pool task: the caller doesn't wait, and all exceptions are
        /// swallowed. Does nothing when either impression rule is below 1. The qualification check
        /// runs first because it may add a new day row, so the increment lands on whichever row
        /// GetImpressionHistory returns afterwards.
        /// </summary>
        void IncrementImpressionHistory()
        {
            Task.Run(() =>
            {

                try
                {
                    Data.Rules rules = ObdeTecDatabase.Instance().GetRules();

                    if (rules.ImpressionsPerImpressionDays < 1 || rules.ImpressionDays < 1)
                    {
                        return;
                    }

                    QualifiesBasedOnImpressionHistory();



                    Data.ImpressionHistory current = ObdeTecDatabase.Instance().GetImpressionHistory();
                    current.ImpressionCount++;
                    ObdeTecDatabase.Instance().SaveImpressionHistory(current, true);
                }
                catch (Exception)
                {

                }

            });
        }





        /// <summary>
        /// Does nothing when either impression rule is below 1. An amount row already marked
        /// unqualified returns early, which also skips the daily row roll-over below.
        /// </summary>
        public void QualifiesBasedOnImpressionHistory()
        {
            Data.Rules rules = ObdeTecDatabase.Instance().GetRules();

            if (rules.ImpressionsPerImpressionDays < 1 || rules.ImpressionDays < 1)
            {
                return;
            }

            Data.Amount amounts = ObdeTecDatabase.Instance().GetAmount();
            if (amounts != null && amounts.ImpressionQualified == false)
            {
                return;
            }
            

            // see if we are not appropriate
            Data.Profile profile = ObdeTecDatabase.Instance().GetProfile();
            // The variable holds the earnings start date from GetStartEarningDate, which is passed
            // with ImpressionDays to GetImpressionHistoryCount.
            DateTime dtEarningsEnds = Utils.GetStartEarningDate(profile.GetSignUpStartDate(), profile.GetEarningsEndDate());


            int count = ObdeTecDatabase.Instance().GetImpressionHistoryCount(dtEarningsEnds, rules.ImpressionDays);

            // A count of -1 is not treated as a shortfall. Example: with
            // ImpressionsPerImpressionDays 10, a count of 7 marks the row unqualified and removes
            // any swipe credit for the period.
            if (count != -1 && count < rules.ImpressionsPerImpressionDays)
            {
                amounts.ImpressionQualified = false;
                amounts.SwipeAmount = 0;

                ObdeTecDatabase.Instance().SaveAmount(amounts, true);
                ObdeTecDatabase.Instance().DataChanged();
            }

            Data.ImpressionHistory impressionHistory = ObdeTecDatabase.Instance().GetImpressionHistory();

            // A new day row is added once more than a day has passed since the latest row's date.
            // Older rows are then trimmed by LimitImpressionRecords using ImpressionDays.
            if (Utils.TimeNow() > impressionHistory.GetDate().AddDays(1))
            {
                Data.ImpressionHistory current = ObdeTecDatabase.Instance().InsertImpressionHistoryRow();
                ObdeTecDatabase.Instance().SaveImpressionHistory(current, true);

                ObdeTecDatabase.Instance().LimitImpressionRecords(rules.ImpressionDays);
            }



        }



        #endregion impression history



        #region "Failsafe for restoring from server"

        /// <summary>
        /// All four server reads are awaited before the profile check. With resetFirst true and no
        /// server profile, the local database stays reset and false is returned. AppData is reset
        /// and saved before the profile is copied. Any exception returns false without recording
        /// the reset metric.
        /// </summary>
        public async Task<bool> RestoreDataFromServer(bool resetFirst)
        {
            try
            {
                if (resetFirst)
                {
                    ObdeTecDatabase.Instance().Reset();
                }

                BririNix.Profile profile = await BririNix.Profile.Get();

                List<BririNix.Amount> listOfAmounts = await BririNix.Amount.GetAll();

                BririNix.Limit limit = await BririNix.Limit.Get();
                List<BririNix.ImpressionHistory> impressions = await BririNix.ImpressionHistory.GetAll();

                if (profile == null)
                    return false;

                Data.AppData appData = ObdeTecDatabase.Instance().GetAppData();
                appData.Reset();
                
                ObdeTecDatabase.Instance().SaveAppData(appData);
                
                Data.Profile p = ObdeTecDatabase.Instance().GetProfile();
                p.Set(profile);
                ObdeTecDatabase.Instance().SaveProfile(p);

                // Restores amounts as AcceptTermsConditionAsync does for an existing account. With
                // a null list only the profile's end date is copied and no rules are applied; an
                // empty list restores nothing and only runs the two Patch methods.
                if (listOfAmounts != null)
                {
                    foreach (BririNix.Amount amount in listOfAmounts)
                    {
                        if (amount != null)
                        {
                            Data.Amount current = ObdeTecDatabase.Instance().GetNewAmount();
                            current.Set(amount);
                            ObdeTecDatabase.Instance().SaveAmount(current);
                        }
                    }
                   
                    PatchToFixSwipeGoalBug();
                    PatchToFixEarningsEndDate();
                }
                else
                {
                    Data.Amount amount = ObdeTecDatabase.Instance().GetAmount();
					amount.EarningsEndDate = p.EarningsEndDate;
                    ObdeTecDatabase.Instance().SaveAmount(amount);
                }

                // android only here
                if (Device.OS == TargetPlatform.Android)
                {

                    if (limit != null)
                    {
                        Data.Limit cur = ObdeTecDatabase.Instance().GetLimits();
                        if (cur != null)
                        {
                            cur.Set(limit);
                            ObdeTecDatabase.Instance().SaveLimits(cur, true);
                        }

                    }

                    if (impressions != null)
                    {
                        foreach (BririNix.ImpressionHistory impression in impressions)
                        {
                            var history = ObdeTecDatabase.Instance().InsertImpressionHistoryRow();
                            history.Set(impression);
                            ObdeTecDatabase.Instance().SaveImpressionHistory(history, true);


                        }
                    }

                    
                    // Background tasks restart only on Android and only for subscribers who are
                    // not suspended.
                    if (p.SubscriberState != PaymentUtils.Subscriber.Suspended.ID)
                    {
                        if (App.ActionAllBackgroundTasks != null)
                        {
                            App.ActionAllBackgroundTasks();
                        }
                    }
                }
                
				RecordMetric(AppConstants.MetricResetApp, null);
                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// Gives the GetAmount row the rules' swipe goal and credit when its goal is 0; a row that
        /// already has a goal is untouched.
        /// </summary>
        public void PatchToFixSwipeGoalBug()
        {
            var rules = ObdeTecDatabase.Instance().GetRules();
            var amount = ObdeTecDatabase.Instance().GetAmount();
            
            if(amount != null && amount.SwipeGoal == 0)
            {
                amount.SwipeGoal = rules.SwipeGoal;
                amount.LockScreenCredit = rules.LockScreenCredit;
                ObdeTecDatabase.Instance().SaveAmount(amount, true);
            }
        }

        /// <summary>
        /// Copies the amount row's end date into the profile when it is non-zero, so the profile
        /// matches the end date that CheckEndEarningsDateAsync reads from it.
        /// </summary>
        public void PatchToFixEarningsEndDate()
        {
            var p = ObdeTecDatabase.Instance().GetProfile();
            var amount = ObdeTecDatabase.Instance().GetAmount();
            if(amount != null && p != null && amount.EarningsEndDate != 0)
            {
                p.EarningsEndDate = amount.EarningsEndDate;
                ObdeTecDatabase.Instance().SaveProfile(p);
            }
            
        }

        #endregion
    }
}
