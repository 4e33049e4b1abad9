// Stand-in for the smaller Android namespaces the app uses (Util, Telephony, Net, Webkit,
// Preferences, Provider, Database, Locations, Manifest, Resource): a phone with a SIM whose
// number comes from ANDROID_LINE1_NUMBER, airplane mode off, a network from ANDROID_NETWORK
// (wifi, mobile or none; default wifi) and traffic counters from ANDROID_TRAFFIC_RX/_TX.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android
{
	public static class Manifest
	{
		public static class Permission
		{
			public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
			public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
			public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
			public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
		}
	}

	public static class Resource
	{
		public static class Id
		{
			public const int Content = 0x01020002;
			public const int Home = 0x0102002c;
		}
	}
}

namespace Android.Util
{
	public interface IAttributeSet : IJavaObject
	{
	}

	public class Pair : Java.Lang.Object
	{
		protected Pair (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2,
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
		public float Density { get; set; }
		public float ScaledDensity { get; set; }
	}

	public static class TypedValue
	{
		public static float ApplyDimension (ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			return unit == ComplexUnitType.Dip ? value * metrics.Density : unit == ComplexUnitType.Sp ? value * metrics.ScaledDensity : value;
		}
	}

	// The log goes to <data folder>/logcat.txt, as logcat keeps it off the screen.
	public static class Log
	{
		static readonly object locker = new object ();

		static int Write (string level, string tag, string msg)
		{
			lock (locker)
				File.AppendAllText (Path.Combine (Android.App.Application.DataDir, "logcat.txt"), DateTime.Now.ToString ("MM-dd HH:mm:ss.fff") + " " + level + "/" + tag + ": " + msg + "\n");
			// Always returns 0, whereas Android's Log methods return the number of bytes written.
			return 0;
		}

		public static int Verbose (string tag, string msg) { return Write ("V", tag, msg); }
		public static int Debug (string tag, string msg) { return Write ("D", tag, msg); }
		public static int Info (string tag, string msg) { return Write ("I", tag, msg); }
		public static int Error (string tag, string msg) { return Write ("E", tag, msg); }
	}
}

namespace Android.Telephony
{
	public enum SimState
	{
		Unknown = 0,
		Absent = 1,
		Ready = 5,
	}

	public class TelephonyManager : Java.Lang.Object
	{
		public SimState SimState {
			get { return SimState.Ready; }
		}

		public string Line1Number {
			get { return Environment.GetEnvironmentVariable ("ANDROID_LINE1_NUMBER"); }
		}
	}
}

namespace Android.Net
{
	public abstract class Uri : Java.Lang.Object
	{
		public abstract string Scheme { get; }
		public abstract string Host { get; }
		public abstract string Path { get; }

		public string LastPathSegment {
			get {
				// The segment is returned as it stands, whereas Android percent-decodes path
				// segments.
				var parts = (Path ?? "").Split (new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
				return parts.Length == 0 ? null : parts [parts.Length - 1];
			}
		}

		public static Uri Parse (string uriString)
		{
			return new StringUri (uriString);
		}

		sealed class StringUri : Uri
		{
			readonly string text, scheme, host, path;

			public StringUri (string text)
			{
				this.text = text;
				// A colon at index 0, or none at all, leaves the scheme null, so ":x" gives no
				// scheme and the path ":x".
				int colon = text.IndexOf (':');
				string rest = text;
				if (colon > 0) {
					scheme = text.Substring (0, colon);
					rest = text.Substring (colon + 1);
				}
				if (rest.StartsWith ("//", StringComparison.Ordinal)) {
					int slash = rest.IndexOf ('/', 2);
					host = slash < 0 ? rest.Substring (2) : rest.Substring (2, slash - 2);
					rest = slash < 0 ? "" : rest.Substring (slash);
				}
				int end = rest.IndexOfAny (new[] { '?', '#' });
				path = end < 0 ? rest : rest.Substring (0, end);
			}

			public override string Scheme { get { return scheme; } }
			public override string Host { get { return host; } }
			public override string Path { get { return path; } }

			public override string ToString ()
			{
				return text;
			}
		}
	}

	public enum ConnectivityType
	{
		Mobile = 0,
		Wifi = 1,
	}

	public class NetworkInfo : Java.Lang.Object
	{
		public bool IsConnected { get; internal set; }
		public ConnectivityType Type { get; internal set; }
	}

	public class ConnectivityManager : Java.Lang.Object
	{
		public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
		public const string ExtraNoConnectivity = "noConnectivity";

		public NetworkInfo ActiveNetworkInfo {
			get {
				var net = Environment.GetEnvironmentVariable ("ANDROID_NETWORK") ?? "wifi";
				if (net == "none")
					return null;
				return new NetworkInfo { IsConnected = true, Type = net == "mobile" ? ConnectivityType.Mobile : ConnectivityType.Wifi };
			}
		}
	}

	public static class TrafficStats
	{
		static long Setting (string name)
		{
			long v;
			// The uid is ignored, so every uid gets the same counts, and a missing or non-numeric
			// setting gives 0.
			return long.TryParse (Environment.GetEnvironmentVariable (name), out v) ? v : 0;
		}

		public static long GetUidRxBytes (int uid) { return Setting ("ANDROID_TRAFFIC_RX"); }
		public static long GetUidTxBytes (int uid) { return Setting ("ANDROID_TRAFFIC_TX"); }
	}
}

namespace Android.Webkit
{
	[AttributeUsage (AttributeTargets.Method)]
	public sealed class JavascriptInterfaceAttribute : Attribute
	{
	}

	public class WebSettings : Java.Lang.Object
	{
		public bool AllowFileAccess { get; set; }
	}

	public class WebChromeClient : Java.Lang.Object
	{
	}

	public class CookieManager : Java.Lang.Object
	{
		public static CookieManager Instance { get; } = new CookieManager ();

		public void SetAcceptThirdPartyCookies (WebView webview, bool accept)
		{
		}
	}

	// Keeps the page address it is given; there is no browser engine.
	public class WebView : ViewGroup
	{
		readonly Dictionary<string, Java.Lang.Object> interfaces = new Dictionary<string, Java.Lang.Object> ();

		public WebView (Context context) : base (context) { }
		public WebView (Context context, Android.Util.IAttributeSet attrs) : base (context, attrs) { }
		protected WebView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public string Url { get; private set; }
		public WebSettings Settings { get; } = new WebSettings ();

		public void LoadUrl (string url)
		{
			Url = url;
		}

		public void AddJavascriptInterface (Java.Lang.Object obj, string interfaceName)
		{
			interfaces [interfaceName] = obj;
		}

		public void SetWebChromeClient (WebChromeClient client) { }
	}
}

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		public static ISharedPreferences GetDefaultSharedPreferences (Context context)
		{
			return context.GetSharedPreferences (context.PackageName + "_preferences", FileCreationMode.Private);
		}
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public const string ActionAirplaneModeSettings = "android.settings.AIRPLANE_MODE_SETTINGS";
		public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
		public const string ActionManageApplicationsSettings = "android.settings.MANAGE_APPLICATIONS_SETTINGS";

		// The phone's settings: airplane mode off, screen off after a minute.
		static readonly Dictionary<string, int> values = new Dictionary<string, int> {
			{ "airplane_mode_on", 0 },
			{ "screen_off_timeout", 60000 },
		};

		static int Get (string name)
		{
			int v;
			// Only the two names in values are known, so any other name throws
			// SettingNotFoundException, as Android does for an unset setting.
			if (!values.TryGetValue (name, out v))
				throw new SettingNotFoundException (name);
			return v;
		}

		public class SettingNotFoundException : Exception
		{
			public SettingNotFoundException (string name) : base (name)
			{
			}
		}

		public static class Global
		{
			public const string AirplaneModeOn = "airplane_mode_on";

			public static int GetInt (ContentResolver cr, string name)
			{
				// Global and System read one shared table and ignore the resolver, whereas Android
				// keeps separate tables for them.
				return Get (name);
			}
		}

		public static class System
		{
			public const string ScreenOffTimeout = "screen_off_timeout";

			public static int GetInt (ContentResolver cr, string name)
			{
				return Get (name);
			}
		}
	}
}

namespace Android.Database
{
	public interface ICursor : IJavaObject
	{
		int Count { get; }
		bool MoveToFirst ();
		bool MoveToNext ();
		int GetColumnIndex (string columnName);
		string GetString (int columnIndex);
		void Close ();
	}

	public class ContentObserver : Java.Lang.Object
	{
		readonly Android.OS.Handler handler;

		public ContentObserver (Android.OS.Handler handler)
		{
			this.handler = handler;
		}

		public virtual void OnChange (bool selfChange)
		{
		}

		public virtual void OnChange (bool selfChange, Android.Net.Uri uri)
		{
			OnChange (selfChange);
		}

		// Runs OnChange on the handler's thread, or at once without a handler.
		public void DispatchChange (bool selfChange, Android.Net.Uri uri)
		{
			if (handler == null)
				OnChange (selfChange, uri);
			else
				handler.Post (() => OnChange (selfChange, uri));
		}
	}
}

namespace Android.Database.Sqlite
{
	// The app only imports this namespace.
	static class Namespace
	{
	}
}

namespace Android.Media
{
	// The app only imports this namespace.
	static class Namespace
	{
	}
}

namespace Android.Locations
{
	public class Location : Java.Lang.Object
	{
		public Location (string provider)
		{
			Provider = provider;
		}

		public string Provider { get; private set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }

		// The phone is where ANDROID_LOCATION ("lat,lng") says, or nowhere known.
		internal static Location FromSetting (string provider)
		{
			var setting = Environment.GetEnvironmentVariable ("ANDROID_LOCATION");
			var parts = setting == null ? new string[0] : setting.Split (',');
			if (parts.Length != 2)
				return null;
			return new Location (provider) {
				Latitude = double.Parse (parts [0], System.Globalization.CultureInfo.InvariantCulture),
				Longitude = double.Parse (parts [1], System.Globalization.CultureInfo.InvariantCulture)
			};
		}
	}

	public class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps";
		public const string NetworkProvider = "network";

		public bool IsProviderEnabled (string provider)
		{
			// Every provider counts as enabled, whereas Android reports the phone's location
			// settings.
			return true;
		}

		public Location GetLastKnownLocation (string provider)
		{
			return Location.FromSetting (provider);
		}
	}
}
