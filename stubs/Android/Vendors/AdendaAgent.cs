// Stand-in for the lock-screen SDK's Java side (its agent, as 003's LockScreenController calls it),
// which can't be had. There is no lock screen here: the agent keeps its settings and the opted-in
// state in its own preferences and queues the custom content the app adds. When the host unlocks
// the phone (Unlock), it shows the clock, the weather and the next queued item, reports the
// impression through the app's content provider URI and sends the app's UNLOCK broadcast, as the
// SDK does on an unlock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Sdk.Adenda.Widget;

namespace Sdk.Adenda.Lockscreen
{
	public static class AdendaAgent
	{
		const string OptedInKey = "opted_in";

		// The custom content, head first; Message and Data are the Bundle keys the app writes.
		static readonly List<Bundle> customContent = new List<Bundle> ();

		static ISharedPreferences Preferences (Context context)
		{
			return context.GetSharedPreferences ("sdk.adenda.lockscreen", FileCreationMode.Private);
		}

		static void Set (Context context, string key, string value)
		{
			Preferences (context).Edit ().PutString (key, value).Commit ();
		}

		public static bool IsOptedIn (Context context)
		{
			return Preferences (context).GetBoolean (OptedInKey, false);
		}

		public static void SetUnlockType (Context context, int unlockType) { Set (context, "unlock_type", unlockType.ToString ()); }
		public static void SetAdendaRatio (Context context, int ratio) { Set (context, "ratio", ratio.ToString ()); }
		public static void SetEnableAds (Context context, bool enable) { Set (context, "enable_ads", enable.ToString ()); }
		public static void SetEnableRotatingContent (Context context, bool enable) { Set (context, "rotating_content", enable.ToString ()); }
		public static void SetEnableForegroundService (Context context, bool enable) { Set (context, "foreground_service", enable.ToString ()); }
		public static void SetDefaultUnlockLayout (Context context, int layout) { Set (context, "unlock_layout", layout.ToString ()); }
		public static void SetEnableDataMonitor (Context context, bool enable) { Set (context, "data_monitor", enable.ToString ()); }
		public static void SetAdReportMode (Context context, int mode) { Set (context, "ad_report_mode", mode.ToString ()); }
		public static void SetIgnoreScreenLockNoneSetting (Context context, bool ignore) { Set (context, "ignore_screen_lock_none", ignore.ToString ()); }

		public static void AddCustomFragmentContent (Context context, string contentId, string fragmentClass, Bundle args, Intent actionIntent, bool gtc, bool insertAtHead)
		{
			lock (customContent)
				customContent.Insert (insertAtHead ? 0 : customContent.Count, args);
		}

		public static void RemoveAllCustomContent (Context context)
		{
			lock (customContent)
				customContent.Clear ();
		}

		// No ad content is fetched here, so there is no cache to flush.
		public static void FlushContentCache (Context context)
		{
		}

		// The phone is unlocked (the host's command). Returns false when the lock screen is off.
		public static bool Unlock ()
		{
			Context context = Application.Context;
			if (!IsOptedIn (context))
				return false;

			Bundle shown = null;
			lock (customContent) {
				if (customContent.Count > 0) {
					shown = customContent [0];
					customContent.RemoveAt (0);
				}
			}
			// The clock and the weather as the app set them in its content provider rows.
			var items = new Dictionary<string, string> ();
			var cursor = context.ContentResolver.Query (Android.Net.Uri.Parse ("content://" + ProviderAuthority (context) + "/itemvalues"), null, null, null, null);
			for (bool more = cursor.MoveToFirst (); more; more = cursor.MoveToNext ())
				items [cursor.GetString (cursor.GetColumnIndex ("itemkey"))] = cursor.GetString (cursor.GetColumnIndex ("itemvalue"));
			cursor.Close ();
			string value;
			string screen = (items.TryGetValue ("ShowClock", out value) && value == "off" ? "" : " " + DateTime.Now.ToString ("HH:mm"))
				+ (items.TryGetValue ("ShowWeather", out value) && value == "off" || !items.ContainsKey ("WeatherTemperature") ? "" : " " + items ["WeatherTemperature"] + "\u00b0 " + items ["WeatherIcon"]);
			Console.WriteLine ("[lock screen]" + screen + (shown != null ? " " + shown.GetString ("Message") : ""));

			var values = new ContentValues ();
			values.Put ("itemkey", "impression");
			values.Put ("itemvalue", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds ().ToString ());
			context.ContentResolver.Insert (Android.Net.Uri.Parse ("content://" + ProviderAuthority (context) + "/itemvalues/impression/1"), values);
			context.SendBroadcast (new Intent (context.PackageName + ".intent.action.UNLOCK"));
			return true;
		}

		// The SDK's content provider is declared in the app's manifest under the authority the app
		// reads its rows from.
		static string ProviderAuthority (Context context)
		{
			string manifest = Path.Combine (AppContext.BaseDirectory, "AndroidManifest.xml");
			XNamespace android = "http://schemas.android.com/apk/res/android";
			string authority = !File.Exists (manifest) ? null : XDocument.Load (manifest).Descendants ("provider")
				.Select (p => (string) p.Attribute (android + "authorities"))
				.FirstOrDefault (a => a != null && a.EndsWith (".provider.Lockscreen", StringComparison.Ordinal));
			return authority ?? context.PackageName + ".provider.Lockscreen";
		}

		public class LockScreenHelper
		{
			readonly Context context;
			readonly IAdendaButtonCallback callback;

			public LockScreenHelper (Context context, IAdendaButtonCallback callback)
			{
				this.context = context;
				this.callback = callback;
			}

			// The user's details for ad targeting are read from the app's callback on opt-in.
			public bool StartLockscreen ()
			{
				callback.OnPreOptIn ();
				Preferences (context).Edit ().PutString ("user_id", callback.UserId).PutString ("user_dob", callback.UserDob).PutString ("user_gender", callback.UserGender)
					.PutString ("user_location", FormattableString.Invariant ($"{callback.UserLatitude},{callback.UserLongitude}")).PutBoolean (OptedInKey, true).Commit ();
				callback.OnPostOptIn ();
				return true;
			}

			public void StopLockscreen ()
			{
				callback.OnPreOptOut ();
				Preferences (context).Edit ().PutBoolean (OptedInKey, false).Commit ();
				callback.OnPostOptOut ();
			}
		}
	}
}
