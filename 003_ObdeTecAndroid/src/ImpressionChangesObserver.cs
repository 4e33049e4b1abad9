/*
 * Watches a content URI and reacts only to changes made by others whose last path segment is "1".
 * Each qualifying change starts a background task. If the lock screen service check passes, the
 * task increments the client log swipe count. When that count reports a lockout, it stores a lock
 * screen message that expires SwipeMinutes from now. The task then always updates the data usage
 * tracker.
 */
using System;
using ObdeTec;
using Android.Database;
using Android.Net;
using Android.OS;
using System.Threading.Tasks;

namespace ObdeTec.Android
{
	/// <summary>
	/// Impression changes observer, mimics the lock screen broadcast receiver with additional metrics.
	/// </summary>
	public class ImpressionChangesObserver : ContentObserver
	{
		static Action changeAction;
		/// <summary>
		/// Initializes a new instance of the <see cref="ObdeTec.Android.ImpressionChangesObserver"/> class.
		/// </summary>
		public ImpressionChangesObserver() : base(new Handler())
		{
		}

		/// <summary>
		/// Raise notice that the phone was turned off or on. Includes a record of metrics and throttling when I/O suspect.
		/// </summary>
		/// <param name="selfChange">true if the change was caused by this observer</param>
		/// <param name="uri">URI.</param>
		public override void OnChange(bool selfChange, global::Android.Net.Uri uri)
		{
			base.OnChange(selfChange, uri);
			if(selfChange)
				return;

			// Toggle, but only when on
			if(!uri.LastPathSegment.Equals("1")) {
				return;
			}

			// Threaded since we are adding ad and other metric processing. Allows system to return back to sleep quickly as well.
			Task.Run(()=>
				{
					if(LockScreenController.CheckService())
					{
						// Update, though might be a lock screen message instead.
						bool isLockedOut = false;
						// An exception from IncrementSwipeCount is swallowed and counts as not
						// locked out, so the tracker update below still runs.
						try { 
							isLockedOut = ClientLog.Instance().IncrementSwipeCount(); 
						} catch(Exception){}
						if(isLockedOut) {
							ObdeTec.Data.Rules rules = ObdeTecDatabase.Instance().GetRules();
							// For example, SwipeMinutes of 30 sets the message expiry 30 minutes
							// after now, stored as a UTC file time.
							DateTime future = Utils.TimeNow().AddMinutes(rules.SwipeMinutes);
							ObdeTecDatabase.Instance().SaveLockScreenMessage(new ObdeTec.Data.LockScreenMessage(AppConstants.StrSwipLimitedReached, future.ToFileTimeUtc(), "FAQ"));
						}
						// Update tracker
						DataUsageTracker.Instance().Update();
					}
				}
			);
		}
	}
}
