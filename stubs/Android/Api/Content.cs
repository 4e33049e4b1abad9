// Stand-in for Android.Content: Context with its services, Intents, broadcasts (registered in code
// or declared by [BroadcastReceiver]+[IntentFilter]), services, SharedPreferences kept on disk under
// the data folder, and a ContentResolver keeping rows per URI in the data folder. No phone behind it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0,
	}

	[Flags]
	public enum ActivityFlags
	{
		NewTask = 0x10000000,
	}

	public abstract class Context : Java.Lang.Object
	{
		public const string TelephonyService = "phone";
		public const string NotificationService = "notification";
		public const string AlarmService = "alarm";
		public const string ConnectivityService = "connectivity";
		public const string PowerService = "power";
		public const string InputMethodService = "input_method";
		public const string LocationService = "location";

		static readonly Dictionary<string, object> services = new Dictionary<string, object> ();
		static readonly ContentResolver resolver = new ContentResolver ();
		static readonly PackageManager packageManager = new PackageManager ();

		protected Context ()
		{
		}

		protected Context (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public virtual object GetSystemService (string name)
		{
			lock (services) {
				object s;
				if (!services.TryGetValue (name, out s)) {
					switch (name) {
					case TelephonyService: s = new Android.Telephony.TelephonyManager (); break;
					case NotificationService: s = new NotificationManager (); break;
					case AlarmService: s = new AlarmManager (); break;
					case ConnectivityService: s = new Android.Net.ConnectivityManager (); break;
					case PowerService: s = new PowerManager (); break;
					case InputMethodService: s = new Android.Views.InputMethods.InputMethodManager (); break;
					case LocationService: s = new Android.Locations.LocationManager (); break;
					}
					services [name] = s;
				}
				return s;
			}
		}

		public virtual ContentResolver ContentResolver {
			get { return resolver; }
		}

		public virtual PackageManager PackageManager {
			get { return packageManager; }
		}

		public virtual string PackageName {
			get { return Application.ManifestPackage; }
		}

		public virtual Context ApplicationContext {
			get { return Application.Context; }
		}

		public virtual Resources Resources {
			get { return Resources.System; }
		}

		public virtual AssetManager Assets {
			get { return AssetManager.Instance; }
		}

		/// <summary>
		/// The mode argument is ignored in this stub, and every call with the same name returns one
		/// shared instance backed by a JSON file; Android instead throws a SecurityException for
		/// the world-readable and world-writeable modes on newer versions.
		/// </summary>
		public virtual ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode)
		{
			return SharedPreferences.Get (name);
		}

		public virtual void StartActivity (Intent intent)
		{
			Activity.Launch (this, intent);
		}

		public void StartActivity (Type type)
		{
			StartActivity (new Intent (this, type));
		}

		public virtual ComponentName StartService (Intent intent)
		{
			return Service.Start (this, intent);
		}

		public virtual bool StopService (Intent intent)
		{
			return Service.Stop (intent.Component);
		}

		/// <summary>
		/// Always returns null in this stub, even when a sticky broadcast matches; Android returns
		/// the current sticky intent that matches the filter, if there is one.
		/// </summary>
		public virtual Intent RegisterReceiver (BroadcastReceiver receiver, IntentFilter filter)
		{
			BroadcastReceiver.Register (BroadcastReceiver.Global, receiver, filter);
			if (filter.HasAction ("android.intent.action.TIME_TICK"))
				BroadcastReceiver.StartTimeTick (this);
			return null;
		}

		public virtual void UnregisterReceiver (BroadcastReceiver receiver)
		{
			BroadcastReceiver.Unregister (BroadcastReceiver.Global, receiver);
		}

		public virtual void SendBroadcast (Intent intent)
		{
			BroadcastReceiver.Send (this, intent, true);
		}
	}

	public class ContextWrapper : Context
	{
		public ContextWrapper ()
		{
		}

		protected ContextWrapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	public class ComponentName : Java.Lang.Object
	{
		public ComponentName (Context context, Type type)
		{
			Type = type;
			PackageName = context == null ? Application.ManifestPackage : context.PackageName;
		}

		protected ComponentName (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public Type Type { get; private set; }
		public string PackageName { get; private set; }

		public string ClassName {
			get { return Type == null ? null : Type.FullName; }
		}
	}

	public class ActivityNotFoundException : Exception
	{
		public ActivityNotFoundException (string message) : base (message)
		{
		}
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs (int which)
		{
			Which = which;
		}

		public int Which { get; private set; }
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionWebSearch = "android.intent.action.WEB_SEARCH";
		public const string ActionAssist = "android.intent.action.ASSIST";
		public const string ActionScreenOn = "android.intent.action.SCREEN_ON";
		public const string ActionScreenOff = "android.intent.action.SCREEN_OFF";
		public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
		public const string ActionMyPackageReplaced = "android.intent.action.MY_PACKAGE_REPLACED";
		public const string ActionTimeChanged = "android.intent.action.TIME_SET";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string CategoryDefault = "android.intent.category.DEFAULT";
		public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

		readonly Dictionary<string, object> extras = new Dictionary<string, object> ();
		readonly List<string> categories = new List<string> ();

		public Intent ()
		{
		}

		public Intent (string action)
		{
			Action = action;
		}

		public Intent (Context context, Type type)
		{
			Component = new ComponentName (context, type);
		}

		public Intent (string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		protected Intent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Type { get; private set; }
		public ActivityFlags Flags { get; set; }
		public ComponentName Component { get; set; }

		public Intent SetAction (string action) { Action = action; return this; }
		public Intent SetData (Android.Net.Uri data) { Data = data; return this; }
		/// <summary>
		/// Ignores the package in this stub, so delivery and resolution are not limited to it as
		/// they are on Android.
		/// </summary>
		public Intent SetPackage (string package) { return this; }
		public Intent SetType (string type) { Type = type; return this; }
		public Intent AddCategory (string category) { categories.Add (category); return this; }
		public Intent AddFlags (ActivityFlags flags) { Flags |= flags; return this; }

		public Intent PutExtra (string name, bool value) { extras [name] = value; return this; }
		public Intent PutExtra (string name, string value) { extras [name] = value; return this; }
		public Intent PutExtra (string name, int value) { extras [name] = value; return this; }
		public Intent PutExtra (string name, long value) { extras [name] = value; return this; }

		/// <summary>
		/// A stored extra of another type is converted with Convert.ChangeType here, so a long
		/// extra read through GetIntExtra gives the converted number; Android's Bundle returns the
		/// default value on a type mismatch. Only a failed conversion gives the default here.
		/// </summary>
		T Get<T> (string name, T defaultValue)
		{
			object v;
			if (!extras.TryGetValue (name, out v) || v == null)
				return defaultValue;
			try {
				return (T)Convert.ChangeType (v, typeof (T));
			} catch (Exception) {
				return defaultValue;
			}
		}

		public bool GetBooleanExtra (string name, bool defaultValue) { return Get (name, defaultValue); }
		public int GetIntExtra (string name, int defaultValue) { return Get (name, defaultValue); }
		public long GetLongExtra (string name, long defaultValue) { return Get (name, defaultValue); }
		public string GetStringExtra (string name) { return Get<string> (name, null); }

		// The in-app component that would take this intent, or null (another app's).
		public ComponentName ResolveActivity (PackageManager pm)
		{
			if (Component != null)
				return Component;
			var t = Activity.Resolve (this);
			return t == null ? null : new ComponentName (null, t);
		}

		public override string ToString ()
		{
			return "Intent { " + (Action ?? "") + (Data == null ? "" : " " + Data) + (Component == null ? "" : " " + Component.ClassName) + " }";
		}
	}

	public class IntentFilter : Java.Lang.Object
	{
		readonly List<string> actions = new List<string> ();

		public IntentFilter ()
		{
		}

		public IntentFilter (string action)
		{
			AddAction (action);
		}

		public void AddAction (string action)
		{
			actions.Add (action);
		}

		public bool HasAction (string action)
		{
			return actions.Contains (action);
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public bool Enabled { get; set; }
		public bool Exported { get; set; }
		public string Name { get; set; }
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		internal static readonly List<Tuple<BroadcastReceiver, IntentFilter>> Global = new List<Tuple<BroadcastReceiver, IntentFilter>> ();

		protected BroadcastReceiver ()
		{
		}

		protected BroadcastReceiver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract void OnReceive (Context context, Intent intent);

		internal static void Register (List<Tuple<BroadcastReceiver, IntentFilter>> list, BroadcastReceiver receiver, IntentFilter filter)
		{
			lock (list)
				list.Add (Tuple.Create (receiver, filter));
		}

		internal static void Unregister (List<Tuple<BroadcastReceiver, IntentFilter>> list, BroadcastReceiver receiver)
		{
			lock (list)
				list.RemoveAll (t => t.Item1 == receiver);
		}

		static bool ticking;

		// The system's minute tick: TIME_TICK at the start of each minute, from the first
		// registration for it on.
		internal static void StartTimeTick (Context context)
		{
			lock (Global) {
				if (ticking)
					return;
				ticking = true;
			}
			Action tick = null;
			Action next = () => Looper.MainLooper.Post (tick, 60000 - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds () % 60000);
			tick = () => {
				Send (context, new Intent ("android.intent.action.TIME_TICK"), true);
				next ();
			};
			next ();
		}

		// Delivers on the UI thread to the receivers registered in code and, for a system-wide
		// broadcast, to the receiver classes the loaded assemblies declare for its action (or the
		// one class the intent names).
		internal static void Send (Context context, Intent intent, bool global)
		{
			var targets = new List<BroadcastReceiver> ();
			var list = global ? Global : Support.V4.Content.LocalBroadcastManager.Receivers;
			lock (list)
				targets.AddRange (list.Where (t => intent.Action != null && t.Item2.HasAction (intent.Action)).Select (t => t.Item1));
			if (global) {
				if (intent.Component != null && typeof (BroadcastReceiver).IsAssignableFrom (intent.Component.Type))
					targets.Add ((BroadcastReceiver)Activator.CreateInstance (intent.Component.Type, true));
				else if (intent.Action != null)
					foreach (var t in Declared ())
						if (t.GetCustomAttributes<IntentFilterAttribute> ().Any (f => f.Actions.Contains (intent.Action)))
							targets.Add ((BroadcastReceiver)Activator.CreateInstance (t, true));
			}
			foreach (var r in targets)
				Looper.MainLooper.Run (() => r.OnReceive (context, intent));
		}

		static IEnumerable<Type> Declared ()
		{
			return Application.AppTypes ().Where (t => !t.IsAbstract && typeof (BroadcastReceiver).IsAssignableFrom (t)
				&& t.GetCustomAttribute<BroadcastReceiverAttribute> () != null);
		}
	}

	public interface ISharedPreferences
	{
		bool Contains (string key);
		string GetString (string key, string defValue);
		long GetLong (string key, long defValue);
		bool GetBoolean (string key, bool defValue);
		ISharedPreferencesEditor Edit ();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString (string key, string value);
		ISharedPreferencesEditor PutLong (string key, long value);
		ISharedPreferencesEditor PutBoolean (string key, bool value);
		ISharedPreferencesEditor Remove (string key);
		bool Commit ();
	}

	// One preferences file per name, as JSON under <data>/shared_prefs.
	sealed class SharedPreferences : ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferences> all = new Dictionary<string, SharedPreferences> ();
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		readonly string path;

		internal static SharedPreferences Get (string name)
		{
			lock (all) {
				SharedPreferences p;
				if (!all.TryGetValue (name, out p))
					all [name] = p = new SharedPreferences (Path.Combine (Application.Folder ("shared_prefs"), name + ".json"));
				return p;
			}
		}

		SharedPreferences (string path)
		{
			this.path = path;
			if (!File.Exists (path))
				return;
			foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (path))) {
				var e = kv.Value;
				values [kv.Key] = e.ValueKind == JsonValueKind.String ? e.GetString () : e.ValueKind == JsonValueKind.Number ? (object)e.GetInt64 ()
					: e.ValueKind == JsonValueKind.True ? true : e.ValueKind == JsonValueKind.False ? (object)false : null;
			}
		}

		/// <summary>
		/// A value stored under another type is converted here, so GetLong on a numeric string
		/// gives the number; Android's SharedPreferences throws ClassCastException when the stored
		/// type differs from the one asked for.
		/// </summary>
		T Get<T> (string key, T defValue)
		{
			lock (values) {
				object v;
				return values.TryGetValue (key, out v) && v != null ? (T)Convert.ChangeType (v, typeof (T)) : defValue;
			}
		}

		public bool Contains (string key) { lock (values) return values.ContainsKey (key); }
		public string GetString (string key, string defValue) { return Get (key, defValue); }
		public long GetLong (string key, long defValue) { return Get (key, defValue); }
		public bool GetBoolean (string key, bool defValue) { return Get (key, defValue); }

		public ISharedPreferencesEditor Edit ()
		{
			return new Editor (this);
		}

		sealed class Editor : ISharedPreferencesEditor
		{
			readonly SharedPreferences prefs;
			readonly Dictionary<string, object> changes = new Dictionary<string, object> ();

			public Editor (SharedPreferences prefs)
			{
				this.prefs = prefs;
			}

			public ISharedPreferencesEditor PutString (string key, string value) { changes [key] = value; return this; }
			public ISharedPreferencesEditor PutLong (string key, long value) { changes [key] = value; return this; }
			public ISharedPreferencesEditor PutBoolean (string key, bool value) { changes [key] = value; return this; }
			public ISharedPreferencesEditor Remove (string key) { changes [key] = null; return this; }

			/// <summary>
			/// Always returns true in this stub; a failed file write throws here, whereas Android's
			/// commit returns false when the write fails.
			/// </summary>
			public bool Commit ()
			{
				lock (prefs.values) {
					foreach (var kv in changes)
						if (kv.Value == null)
							prefs.values.Remove (kv.Key);
						else
							prefs.values [kv.Key] = kv.Value;
					changes.Clear ();
					File.WriteAllText (prefs.path, JsonSerializer.Serialize (prefs.values));
				}
				return true;
			}
		}
	}

	public class ContentValues : Java.Lang.Object
	{
		internal readonly Dictionary<string, string> Values = new Dictionary<string, string> ();

		public void Put (string key, string value)
		{
			Values [key] = value;
		}
	}

	// Keeps rows per URI (each with an "_id"); a selection is "col=?" terms joined by AND.
	// Every change notifies the ContentObservers registered on the URI or, with descendants, above it.
	public class ContentResolver : Java.Lang.Object
	{
		readonly Dictionary<string, List<Dictionary<string, string>>> tables = new Dictionary<string, List<Dictionary<string, string>>> ();
		bool loaded;
		readonly List<Tuple<string, bool, ContentObserver>> observers = new List<Tuple<string, bool, ContentObserver>> ();

		public void RegisterContentObserver (Android.Net.Uri uri, bool notifyForDescendents, ContentObserver observer)
		{
			lock (observers)
				observers.Add (Tuple.Create (uri.ToString (), notifyForDescendents, observer));
		}

		public void NotifyChange (Android.Net.Uri uri, ContentObserver observer)
		{
			string u = uri.ToString ();
			List<ContentObserver> targets;
			lock (observers)
				targets = observers.Where (t => t.Item3 != observer && (t.Item1 == u || (t.Item2 && u.StartsWith (t.Item1 + "/", StringComparison.Ordinal))))
					.Select (t => t.Item3).ToList ();
			foreach (var o in targets)
				o.DispatchChange (false, uri);
		}

		// The rows are kept in the phone's storage, as JSON under <data>/databases.
		static string RowsFile {
			get { return Path.Combine (Application.Folder ("databases"), "content_rows.json"); }
		}

		void Save ()
		{
			File.WriteAllText (RowsFile, JsonSerializer.Serialize (tables));
		}

		List<Dictionary<string, string>> Table (Android.Net.Uri uri)
		{
			if (!loaded && File.Exists (RowsFile))
				foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, List<Dictionary<string, string>>>> (File.ReadAllText (RowsFile)))
					tables [kv.Key] = kv.Value;
			loaded = true;
			List<Dictionary<string, string>> rows;
			if (!tables.TryGetValue (uri.ToString (), out rows))
				tables [uri.ToString ()] = rows = new List<Dictionary<string, string>> ();
			return rows;
		}

		static List<Dictionary<string, string>> Select (List<Dictionary<string, string>> rows, string selection, string[] args)
		{
			if (string.IsNullOrEmpty (selection))
				return rows.ToList ();
			int arg = 0;
			var terms = new List<KeyValuePair<string, string>> ();
			foreach (var term in selection.Split (new[] { " AND ", " and " }, StringSplitOptions.None)) {
				var kv = term.Split ('=');
				string v = kv [1].Trim ();
				terms.Add (new KeyValuePair<string, string> (kv [0].Trim (), v == "?" ? args [arg++] : v.Trim ('\'')));
			}
			return rows.Where (r => terms.All (t => { string v; return r.TryGetValue (t.Key, out v) && v == t.Value; })).ToList ();
		}

		/// <summary>
		/// The projection and sortOrder arguments are ignored in this stub, so every stored column
		/// is returned in insertion order; on Android they are passed to the content provider,
		/// which normally honours them.
		/// </summary>
		public ICursor Query (Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
		{
			lock (tables)
				return new Cursor (Select (Table (uri), selection, selectionArgs).Select (r => new Dictionary<string, string> (r)).ToList ());
		}

		public Android.Net.Uri Insert (Android.Net.Uri uri, ContentValues values)
		{
			string id;
			lock (tables) {
				var rows = Table (uri);
				var row = new Dictionary<string, string> (values.Values);
				row ["_id"] = id = (rows.Count == 0 ? 1 : rows.Max (r => long.Parse (r ["_id"])) + 1).ToString ();
				rows.Add (row);
				Save ();
			}
			NotifyChange (uri, null);
			return Android.Net.Uri.Parse (uri + "/" + id);
		}

		public int Update (Android.Net.Uri uri, ContentValues values, string where, string[] selectionArgs)
		{
			int n;
			lock (tables) {
				var rows = Select (Table (uri), where, selectionArgs);
				foreach (var r in rows)
					foreach (var kv in values.Values)
						r [kv.Key] = kv.Value;
				n = rows.Count;
				Save ();
			}
			NotifyChange (uri, null);
			return n;
		}

		public int Delete (Android.Net.Uri uri, string where, string[] selectionArgs)
		{
			int n;
			lock (tables) {
				var rows = Select (Table (uri), where, selectionArgs);
				Table (uri).RemoveAll (rows.Contains);
				n = rows.Count;
				Save ();
			}
			NotifyChange (uri, null);
			return n;
		}

		sealed class Cursor : Java.Lang.Object, ICursor
		{
			readonly List<Dictionary<string, string>> rows;
			readonly List<string> columns;
			int pos = -1;

			public Cursor (List<Dictionary<string, string>> rows)
			{
				this.rows = rows;
				columns = rows.SelectMany (r => r.Keys).Distinct ().ToList ();
			}

			public int Count { get { return rows.Count; } }
			public bool MoveToFirst () { pos = 0; return rows.Count > 0; }
			public bool MoveToNext () { pos++; return pos < rows.Count; }
			public int GetColumnIndex (string name) { return columns.IndexOf (name); }

			public string GetString (int column)
			{
				string v;
				return column >= 0 && rows [pos].TryGetValue (columns [column], out v) ? v : null;
			}

			/// <summary>
			/// Does nothing in this stub; on Android, closing releases the cursor's resources, and
			/// further reads from it throw.
			/// </summary>
			public void Close ()
			{
			}
		}
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Unspecified = -1,
		Portrait = 1,
	}

	public enum LaunchMode
	{
		Multiple = 0,
		SingleTop = 1,
		SingleTask = 2,
		SingleInstance = 3,
	}

	public enum Permission
	{
		Denied = -1,
		Granted = 0,
	}

	[Flags]
	public enum PackageInfoFlags
	{
		MetaData = 128,
	}

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }
		public string VersionName { get; set; }
		public int VersionCode { get; set; }
	}

	public class ApplicationInfo : Java.Lang.Object
	{
		public int Uid { get; set; }
	}

	// Knows one package: the app's, from its manifest (Application.LoadManifest).
	public class PackageManager : Java.Lang.Object
	{
		/// <summary>
		/// The packageName and flags arguments take no part in the result here: any name gets the
		/// app's own version. Android throws PackageManager.NameNotFoundException for a package
		/// that is not installed.
		/// </summary>
		public PackageInfo GetPackageInfo (string packageName, PackageInfoFlags flags)
		{
			return new PackageInfo { PackageName = packageName, VersionName = Application.VersionName, VersionCode = Application.VersionCode };
		}

		/// <summary>
		/// Always returns the same fixed uid in this stub, whatever the package, and never throws;
		/// Android returns that package's own uid and throws NameNotFoundException for an unknown
		/// package.
		/// </summary>
		public ApplicationInfo GetApplicationInfo (string packageName, PackageInfoFlags flags)
		{
			return new ApplicationInfo { Uid = 10001 };
		}
	}
}
