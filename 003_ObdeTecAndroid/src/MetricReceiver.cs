/*
 * Two broadcast receivers, each registered for its own custom intent action. UnlockReceiver asks
 * LockScreenController whether a message is due. MetricReceiver reads the Key, Type and Flags
 * extras and maps the SDK content type to one of the app's lock screen message type strings. It
 * then records the metric in the client log. Both receivers act only when
 * LockScreenController.CheckService returns true.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using ObdeTec.Android;
using ObdeTec;
using Android.Net;

namespace ObdeTec.Android
{
	/// <summary>
	/// Unlock receiver.
	/// </summary>
	[global::Android.Content.BroadcastReceiver]
	[global::Android.App.IntentFilter(new[]{"com.jalvaria.obdetec.intent.action.UNLOCK"})]
	class UnlockReceiver : global::Android.Content.BroadcastReceiver
	{
		/// <summary>
		/// Called when receive.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="intent">Intent.</param>
		public override void OnReceive(Context context, Intent intent)
		{
			if(LockScreenController.CheckService()) {
				LockScreenController.MessageDue();
			}
		}
	}

	/// <summary>
	/// Metric receiver.
	/// </summary>
	[global::Android.Content.BroadcastReceiver]
	[global::Android.App.IntentFilter(new[]{"com.jalvaria.obdetec.intent.action.METRIC"})]
	class MetricReceiver : global::Android.Content.BroadcastReceiver
	{
		/// <summary>
		/// Called when receive.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="intent">Intent.</param>
		public override void OnReceive(Context context, Intent intent)
		{
			// Impression record	
			string key = intent.GetStringExtra("Key");
			// Missing Type or Flags extras default to 0. A missing Key extra leaves key null.
			int type = intent.GetIntExtra("Type", 0);
			int flags = intent.GetIntExtra("Flags", 0);
			string messageType = string.Empty;
			// A type matching none of the three SDK constants leaves messageType as an empty
			// string, and the metric is still recorded with it.
			switch (type) {
			case Sdk.Adenda.Widget.ContentParams.AdendaAdType:
				messageType = AppConstants.TypeLockScreenAd;
				break;
			case Sdk.Adenda.Widget.ContentParams.HouseAdType:
				messageType = AppConstants.TypeLockScreenJalvariaAd;
				break;
			case Sdk.Adenda.Widget.ContentParams.CustomContentType:
				messageType = AppConstants.TypeLockScreenJalvariaMsg;
				break;
			}
			if(LockScreenController.CheckService())
			{
				// The raw flags integer is cast straight to Metric.eFlags without checking it
				// against the enum's defined values.
				ClientLog.Instance().RecordMetric(key, messageType, (ObdeTec.Data.Metric.eFlags)flags);
			}
		}
	}
}
