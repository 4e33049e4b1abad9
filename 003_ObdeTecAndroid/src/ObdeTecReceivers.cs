/*
 * Declares broadcast receivers that react to system events by starting the background service,
 * notifying the data-usage tracker or recording a metric. Boot, regained connectivity and the
 * starter receiver start the service with no action. Package replacement and a change of day start
 * it with their own actions. Screen-on and SIM-ready hand their work to the thread pool, so
 * OnReceive returns quickly.
 */
using System;
using Android.App;
using Android.Content;
using ObdeTec.Data;
using Android.OS;
using System.Threading;
using Android.Telephony;
using Android.Net;
using Android.Util;

namespace ObdeTec.Android
{
    [BroadcastReceiver]
    internal class ScreenOffReceiver : BroadcastReceiver
    {
        public ScreenOffReceiver()
            : base()
        {
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action.Equals(Intent.ActionScreenOff))
            {
            }
            else if (intent.Action.Equals(Intent.ActionScreenOn))
            {
                ThreadPool.QueueUserWorkItem(o => HandleScreenOn(context));
            }
        }
        private void HandleScreenOn(Context context)
        {
            ClientLog.Instance().RecordMetric(AppConstants.MetricScreenOn, string.Empty, Metric.eFlags.RemoteAndMandatory);
        }

        /// <summary>
        /// Below API 20 it reads IsScreenOn, and from 20 on IsInteractive. Either way it logs the
        /// value before returning it.
        /// </summary>
        bool IsInteractive(Context context)
        {
            PowerManager powerManager = (PowerManager)context.GetSystemService(Context.PowerService);

            if ((int)Build.VERSION.SdkInt < 20)
            {
                Log.Verbose("ScreenOnOffReceiver", "IsScreenOn" + powerManager.IsScreenOn);
                return powerManager.IsScreenOn;
            }
            else
            {
                Log.Verbose("ScreenOnOffReceiver", "IsInteractive : " + powerManager.IsInteractive);
                return powerManager.IsInteractive;
            }
        }
    }

    [BroadcastReceiver]
    [IntentFilter(new string[] { global::Android.Content.Intent.ActionBootCompleted })]
    internal class RebootReceiver : BroadcastReceiver
    {
        public RebootReceiver() : base()
        {
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // Restart the service if it's not already running
            BackgroundTask.StartService(global::Android.App.Application.Context, null);
            // Runs on every boot broadcast, after the service start request.
            DataUsageTracker.Instance ().HandleBootCompleted ();
        }
    }

    [BroadcastReceiver]
    [IntentFilter(new string[] { global::Android.Content.Intent.ActionMyPackageReplaced })]
    internal class MyPackageReplacedReceiver : BroadcastReceiver
    {
        public MyPackageReplacedReceiver()
            : base()
        {
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // Unlike the plain starts, this passes an action, so the service can tell an update
            // from other starts.
            BackgroundTask.StartService(context, BackgroundTask.ActionPackageUpdated);
        }
    }

    [BroadcastReceiver]
    [IntentFilter(new string[] { "android.intent.action.SIM_STATE_CHANGED" })]
    internal class SimChangedReceiver : BroadcastReceiver
    {
        public SimChangedReceiver() : base()
        {
        }

        public override void OnReceive(Context context, Intent intent)
        {
            TelephonyManager telephonyManager = (TelephonyManager)context.GetSystemService(Context.TelephonyService);

            // Only Ready acts. Absent and every other SIM state pass through without effect.
            switch (telephonyManager.SimState)
            {
                case SimState.Absent:
      
                    break;
                case SimState.Ready:

                    ThreadPool.QueueUserWorkItem(o => HandleSimChanged());

                    break;
            }
        }

        void HandleSimChanged()
        {
            // The call is skipped while App.SetPhoneNumber is unassigned.
            if (ObdeTec.App.SetPhoneNumber != null) { ObdeTec.App.SetPhoneNumber(-1); }
        }
    }

    [BroadcastReceiver]
    [IntentFilter(new string[] { global::Android.Net.ConnectivityManager.ConnectivityAction })]
    internal class ConnectivityChangeReceiver : BroadcastReceiver
    {
        public ConnectivityChangeReceiver() : base()
        {
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // A missing extra defaults to false, so a broadcast without it counts as connected and
            // starts the service. The tracker is told of every change, connected or not.
            bool noConnectivity = intent.GetBooleanExtra(global::Android.Net.ConnectivityManager.ExtraNoConnectivity, false);

            if (!noConnectivity)
            {
                BackgroundTask.StartService(context, null);
            }

            DataUsageTracker.Instance().HandleConnectionChange();
        }
    }

    [BroadcastReceiver]
    public class TimeChangeReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Holds the date of the last day-change start. MinValue makes the first broadcast always
        /// count as a new day.
        /// </summary>
        DateTime dtLast;

        public TimeChangeReceiver() : base()
        {
            dtLast = DateTime.MinValue;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            DateTime now = ObdeTec.Utils.TimeNow();

            // Compares only year, month and day, so one receiver instance starts the service at
            // most once per calendar day. For example, broadcasts at 10:00 and 23:59 of one day
            // start it once, and one at 00:01 the next day starts it again.
            if (now.Year != dtLast.Year || now.Month != dtLast.Month || now.Day != dtLast.Day)
            {
                dtLast = now;

                BackgroundTask.StartService(context, BackgroundTask.ActionCheckEarningEnd);
            }
        }
    }

    [BroadcastReceiver]
    internal class BackgroundTaskServiceStarterReceiver : BroadcastReceiver
    {
        public BackgroundTaskServiceStarterReceiver()
            : base()
        {
        }

        public override void OnReceive(Context context, Intent intent)
        {
            BackgroundTask.StartService(context, null);
        }
    }
}
