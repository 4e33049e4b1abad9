// Stand-in for Android.App: the application context and data folder, activities on one stack
// with their lifecycle, services, dialogs the host answers, notifications the host can list and
// open, pending intents and alarms fired on the UI thread. No phone behind it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		Ok = -1,
	}

	public enum StartCommandResult
	{
		Sticky = 1,
		NotSticky = 2,
	}

	[Flags]
	public enum StartCommandFlags
	{
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Theme { get; set; }
		public string Icon { get; set; }
		public bool MainLauncher { get; set; }
		public bool ClearTaskOnLaunch { get; set; }
		public bool ExcludeFromRecents { get; set; }
		public bool NoHistory { get; set; }
		public LaunchMode LaunchMode { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute
	{
		public bool Exported { get; set; }
		public bool Enabled { get; set; }
		public string Name { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute (string[] actions)
		{
			Actions = actions;
		}

		public string[] Actions { get; private set; }
		public string[] Categories { get; set; }
		public string DataScheme { get; set; }
		public string DataHost { get; set; }
		public int Priority { get; set; }
	}

	public class Application : ContextWrapper
	{
		static Context context;
		static readonly Dictionary<Assembly, Type[]> types = new Dictionary<Assembly, Type[]> ();

		public Application ()
		{
		}

		protected Application (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public static Context Context {
			get { return context ?? (context = new Application ()); }
			set { context = value; }
		}

		// The phone's storage: setting ANDROID_DATA_DIR, else ~/.android-data.
		public static string DataDir {
			get {
				var dir = System.Environment.GetEnvironmentVariable ("ANDROID_DATA_DIR");
				if (string.IsNullOrEmpty (dir))
					dir = Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.UserProfile), ".android-data");
				Directory.CreateDirectory (dir);
				return dir;
			}
		}

		internal static string Folder (string name)
		{
			var dir = Path.Combine (DataDir, name);
			Directory.CreateDirectory (dir);
			return dir;
		}

		public static string ManifestPackage = "app";
		public static string VersionName = "1.0";
		public static int VersionCode = 1;

		// Reads the package name and version from the app's AndroidManifest.xml.
		public static void LoadManifest (string path)
		{
			XNamespace android = "http://schemas.android.com/apk/res/android";
			var root = XDocument.Load (path).Root;
			ManifestPackage = (string)root.Attribute ("package") ?? ManifestPackage;
			VersionName = (string)root.Attribute (android + "versionName") ?? VersionName;
			int code;
			if (int.TryParse ((string)root.Attribute (android + "versionCode"), out code))
				VersionCode = code;
		}

		// Types of the loaded assemblies that reference this one (the app and its libraries).
		internal static IEnumerable<Type> AppTypes ()
		{
			string me = typeof (Application).Assembly.GetName ().Name;
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type[] ts;
				lock (types) {
					if (!types.TryGetValue (a, out ts)) {
						ts = new Type[0];
						if (a.GetReferencedAssemblies ().Any (n => n.Name == me))
							try {
								ts = a.GetTypes ();
							} catch (ReflectionTypeLoadException e) {
								ts = e.Types.Where (t => t != null).ToArray ();
							}
						types [a] = ts;
					}
				}
				foreach (var t in ts)
					yield return t;
			}
		}
	}

	public class ActionBar : Java.Lang.Object
	{
		public void SetIcon (int resId)
		{
		}

		public void SetHomeButtonEnabled (bool enabled)
		{
		}
	}

	// Activities live on one stack. StartActivity pauses the top one, creates the new one and runs
	// OnCreate/OnStart/OnResume; Finish pauses and destroys it, and the one below resumes.
	public class Activity : ContextWrapper
	{
		static readonly List<Activity> stack = new List<Activity> ();
		readonly FrameLayout content;
		readonly TextView title;
		bool started, resumed, finished;
		int permissionRequest;

		public Activity ()
		{
			content = new FrameLayout (this) { Id = Android.Resource.Id.Content };
			title = new TextView (this) { Id = Android.Content.Res.Resources.ActionBarTitleId };
			var decor = new LinearLayout (this);
			decor.AddView (title);
			decor.AddView (content);
			Window = new Window (decor);
			ActionBar = new ActionBar ();
		}

		protected Activity (IntPtr javaReference, JniHandleOwnership transfer) : this ()
		{
		}

		public static Activity Current {
			get { lock (stack) return stack.Count == 0 ? null : stack [stack.Count - 1]; }
		}

		public static IList<Activity> Stack {
			get { lock (stack) return stack.ToList (); }
		}

		public Intent Intent { get; set; }
		public ScreenOrientation RequestedOrientation { get; set; }
		public ActionBar ActionBar { get; private set; }
		public Window Window { get; private set; }
		public View CurrentFocus { get; set; }

		public string Title {
			get { return title.Text; }
			set { title.Text = value; }
		}

		protected virtual void OnCreate (Bundle savedInstanceState)
		{
			if (Title == null) {
				var a = GetType ().GetCustomAttribute<ActivityAttribute> ();
				Title = a == null ? null : a.Label;
			}
		}

		protected virtual void OnStart () { }
		protected virtual void OnRestart () { }
		protected virtual void OnResume () { }
		protected virtual void OnPause () { }
		protected virtual void OnStop () { }
		protected virtual void OnDestroy () { }
		protected virtual void OnNewIntent (Intent intent) { }
		protected virtual void OnActivityResult (int requestCode, Result resultCode, Intent data) { }

		public virtual void OnRequestPermissionsResult (int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
		}

		public virtual bool OnCreateOptionsMenu (IMenu menu)
		{
			return true;
		}

		public virtual bool OnOptionsItemSelected (IMenuItem item)
		{
			return false;
		}

		public virtual bool OnTouchEvent (MotionEvent e)
		{
			return false;
		}

		public virtual void OnBackPressed ()
		{
			Finish ();
		}

		public void SetContentView (int layoutResId)
		{
			content.RemoveAllViews ();
			LayoutInflater.FromContext (this).Inflate (layoutResId, content, true);
		}

		public void SetContentView (View view)
		{
			content.RemoveAllViews ();
			content.AddView (view);
		}

		public View FindViewById (int id)
		{
			return Window.DecorView.FindViewById (id);
		}

		public T FindViewById<T> (int id) where T : View
		{
			return FindViewById (id) as T;
		}

		public void RunOnUiThread (Action action)
		{
			Looper.MainLooper.Run (action);
		}

		/// <summary>
		/// This stub's SetResult does nothing, so no caller's OnActivityResult ever gets a code.
		/// Android, by contrast, keeps the result and delivers it when the activity finishes.
		/// </summary>
		public void SetResult (Result resultCode)
		{
		}

		/// <summary>
		/// This stub grants every permission at once and never asks anyone, unlike Android, which
		/// shows the user a prompt for runtime permissions and can report them denied.
		/// </summary>
		internal void RequestPermissions (string[] permissions, int requestCode)
		{
			permissionRequest = requestCode;
			var granted = permissions.Select (p => Permission.Granted).ToArray ();
			Looper.MainLooper.Post (() => OnRequestPermissionsResult (permissionRequest, permissions, granted));
		}

		// The in-app activity whose [IntentFilter] takes the intent's action and data, or null.
		internal static Type Resolve (Intent intent)
		{
			if (intent.Action == null)
				return null;
			var data = intent.Data == null ? null : new System.Uri (intent.Data.ToString (), UriKind.RelativeOrAbsolute);
			return Application.AppTypes ().FirstOrDefault (t => typeof (Activity).IsAssignableFrom (t)
				&& t.GetCustomAttributes<IntentFilterAttribute> ().Any (f => f.Actions.Contains (intent.Action)
					&& (f.DataScheme == null || (data != null && data.IsAbsoluteUri && data.Scheme == f.DataScheme
						&& (f.DataHost == null || data.Host == f.DataHost)))));
		}

		internal static void Launch (Context from, Intent intent)
		{
			// When no in-app activity matches, this stub only prints the intent. Android instead
			// hands the intent to another app, or throws ActivityNotFoundException when nothing
			// can take it.
			var type = intent.Component != null ? intent.Component.Type : Resolve (intent);
			if (type == null) {
				Console.WriteLine ("[activity] opened in another app: " + intent);
				return;
			}
			Looper.MainLooper.Run (() => Start (type, intent));
		}

		static void Start (Type type, Intent intent)
		{
			var attr = type.GetCustomAttribute<ActivityAttribute> ();
			Activity existing;
			lock (stack)
				existing = stack.LastOrDefault (a => a.GetType () == type);
			if (existing != null && attr != null && (attr.LaunchMode == LaunchMode.SingleTask || attr.LaunchMode == LaunchMode.SingleInstance
					|| (attr.LaunchMode == LaunchMode.SingleTop && existing == Current))) {
				foreach (var above in Stack.SkipWhile (a => a != existing).Skip (1).Reverse ())
					above.Destroy ();
				existing.OnNewIntent (intent);
				existing.Resume ();
				return;
			}
			var prev = Current;
			var activity = (Activity)Activator.CreateInstance (type, true);
			activity.Intent = intent;
			if (prev != null && prev.resumed) {
				prev.resumed = false;
				prev.OnPause ();
			}
			lock (stack)
				stack.Add (activity);
			Console.WriteLine ("[activity] start " + type.Name);
			// OnCreate always gets a null bundle here, because this stub never recreates an
			// activity from saved state as Android can.
			activity.OnCreate (null);
			if (activity.finished)
				return;
			activity.Resume ();
			if (prev != null && prev.started && Current == activity) {
				prev.started = false;
				prev.OnStop ();
				if (prev.GetType ().GetCustomAttribute<ActivityAttribute> ()?.NoHistory == true)
					prev.Finish ();
			}
		}

		void Resume ()
		{
			if (!started) {
				started = true;
				OnStart ();
			}
			if (!resumed && !finished) {
				resumed = true;
				OnResume ();
			}
		}

		void Destroy ()
		{
			lock (stack)
				stack.Remove (this);
			finished = true;
			foreach (var d in AlertDialog.Showing.Where (d => d.Context == this))
				d.Dismiss ();
			if (resumed) {
				resumed = false;
				OnPause ();
			}
			if (started) {
				started = false;
				OnStop ();
			}
			OnDestroy ();
		}

		public void Finish ()
		{
			if (finished)
				return;
			finished = true;
			Looper.MainLooper.Run (() => {
				bool top = Current == this;
				Destroy ();
				Console.WriteLine ("[activity] finish " + GetType ().Name);
				var next = Current;
				if (top && next != null) {
					if (!next.started)
						next.OnRestart ();
					next.Resume ();
				} else if (next == null)
					Console.WriteLine ("[activity] no activity left: the app is closed");
			});
		}
	}

	public abstract class Service : ContextWrapper
	{
		static readonly Dictionary<Type, Service> running = new Dictionary<Type, Service> ();
		int lastStartId;

		protected Service ()
		{
		}

		protected Service (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public virtual void OnCreate () { }
		public virtual void OnDestroy () { }

		public virtual StartCommandResult OnStartCommand (Intent intent, StartCommandFlags flags, int startId)
		{
			return StartCommandResult.Sticky;
		}

		public abstract IBinder OnBind (Intent intent);

		public void StopSelf ()
		{
			Stop (new ComponentName (this, GetType ()));
		}

		// Creates the service on its first start (OnCreate), then hands it the intent (OnStartCommand).
		internal static ComponentName Start (Context context, Intent intent)
		{
			var type = intent.Component == null ? null : intent.Component.Type;
			if (type == null || !typeof (Service).IsAssignableFrom (type))
				return null;
			Looper.MainLooper.Run (() => {
				Service s;
				bool created = false;
				lock (running) {
					if (!running.TryGetValue (type, out s)) {
						running [type] = s = (Service)Activator.CreateInstance (type, true);
						created = true;
					}
				}
				if (created)
					s.OnCreate ();
				s.OnStartCommand (intent, 0, ++s.lastStartId);
			});
			return intent.Component;
		}

		internal static bool Stop (ComponentName component)
		{
			Service s;
			lock (running) {
				if (component == null || !running.TryGetValue (component.Type, out s))
					return false;
				running.Remove (component.Type);
			}
			Looper.MainLooper.Run (s.OnDestroy);
			return true;
		}
	}

	public class Fragment : Java.Lang.Object
	{
		public Fragment ()
		{
		}

		protected Fragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	public class DialogFragment : Fragment
	{
		public DialogFragment ()
		{
		}

		protected DialogFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Handles each intent on a worker thread, one at a time, and stops when none is left.
	public abstract class IntentService : Service
	{
		readonly object gate = new object ();
		int pending;

		protected IntentService ()
		{
		}

		protected IntentService (string name)
		{
		}

		protected abstract void OnHandleIntent (Intent intent);

		/// <summary>
		/// Intents run one at a time under a lock, but each runs on its own thread-pool task.
		/// Unlike Android's single worker queue, this does not guarantee they are handled in the
		/// order they arrived.
		/// </summary>
		public override StartCommandResult OnStartCommand (Intent intent, StartCommandFlags flags, int startId)
		{
			System.Threading.Interlocked.Increment (ref pending);
			System.Threading.Tasks.Task.Run (() => {
				lock (gate) {
					try {
						OnHandleIntent (intent);
					} finally {
						if (System.Threading.Interlocked.Decrement (ref pending) == 0)
							StopSelf ();
					}
				}
			});
			return StartCommandResult.NotSticky;
		}

		public override IBinder OnBind (Intent intent)
		{
			return null;
		}
	}

	public class Dialog : Java.Lang.Object
	{
		public Dialog (Context context)
		{
			Context = context;
		}

		protected Dialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public Context Context { get; private set; }
	}

	// A shown dialog is printed and waits in AlertDialog.Showing until the host answers it
	// (Answer with a button's text); the button's handler then runs on the UI thread.
	public class AlertDialog : Dialog
	{
		public const int ButtonPositive = -1, ButtonNegative = -2;
		static readonly List<AlertDialog> showing = new List<AlertDialog> ();
		readonly SortedDictionary<int, Tuple<string, EventHandler<DialogClickEventArgs>>> buttons = new SortedDictionary<int, Tuple<string, EventHandler<DialogClickEventArgs>>> ();

		protected AlertDialog (Context context) : base (context)
		{
		}

		protected AlertDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public static IList<AlertDialog> Showing {
			get { lock (showing) return showing.ToList (); }
		}

		public static AlertDialog Pending {
			get { lock (showing) return showing.FirstOrDefault (); }
		}

		public static event Action<AlertDialog> Shown;

		public string Title { get; private set; }
		public string Message { get; private set; }
		public View View { get; private set; }
		public bool Cancelable { get; set; } = true;

		public IList<string> Buttons {
			get { return buttons.Values.Select (b => b.Item1).ToList (); }
		}

		public void SetTitle (string title) { Title = title; }
		public void SetMessage (string message) { Message = message; }
		public void SetView (View view) { View = view; }
		public void SetCancelable (bool cancelable) { Cancelable = cancelable; }

		public void SetButton (string text, EventHandler<DialogClickEventArgs> handler)
		{
			buttons [ButtonPositive] = Tuple.Create (text, handler);
		}

		internal void SetButton (int which, string text, EventHandler<DialogClickEventArgs> handler)
		{
			buttons [which] = Tuple.Create (text, handler);
		}

		public void Show ()
		{
			lock (showing)
				showing.Add (this);
			Console.WriteLine ("[dialog] " + Title + (Message == null ? "" : ": " + Message) + "  " + string.Join (" ", Buttons.Select (b => "[" + b + "]")));
			var shown = Shown;
			if (shown != null)
				shown (this);
		}

		public void Dismiss ()
		{
			lock (showing)
				showing.Remove (this);
		}

		// The host's hand: presses the button with this text (case-insensitive).
		public bool Answer (string buttonText)
		{
			var b = buttons.FirstOrDefault (kv => string.Equals (kv.Value.Item1, buttonText, StringComparison.OrdinalIgnoreCase));
			if (b.Value == null)
				return false;
			Dismiss ();
			Looper.MainLooper.Run (() => {
				if (b.Value.Item2 != null)
					b.Value.Item2 (this, new DialogClickEventArgs (b.Key));
			});
			return true;
		}

		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog dialog;

			public Builder (Context context)
			{
				dialog = new AlertDialog (context);
			}

			public Builder SetTitle (string title) { dialog.SetTitle (title); return this; }
			public Builder SetMessage (string message) { dialog.SetMessage (message); return this; }
			public Builder SetCancelable (bool cancelable) { dialog.SetCancelable (cancelable); return this; }
			public Builder SetView (View view) { dialog.SetView (view); return this; }
			public Builder SetPositiveButton (string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton (ButtonPositive, text, handler); return this; }
			public Builder SetNegativeButton (string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton (ButtonNegative, text, handler); return this; }

			public AlertDialog Create ()
			{
				return dialog;
			}

			public AlertDialog Show ()
			{
				dialog.Show ();
				return dialog;
			}
		}
	}

	[Flags]
	public enum NotificationFlags
	{
		AutoCancel = 16,
		NoClear = 32,
		HighPriority = 128,
	}

	public class Notification : Java.Lang.Object
	{
		public NotificationFlags Flags;
		public PendingIntent ContentIntent;
		public string Title { get; internal set; }
		public string Text { get; internal set; }

		public class Style : Java.Lang.Object
		{
			internal string Text;
		}

		public class BigTextStyle : Style
		{
			public BigTextStyle BigText (string text)
			{
				Text = text;
				return this;
			}
		}

		public class Builder : Java.Lang.Object
		{
			readonly Notification n = new Notification ();

			public Builder (Context context)
			{
			}

			public Builder SetContentIntent (PendingIntent intent) { n.ContentIntent = intent; return this; }
			public Builder SetContentTitle (string title) { n.Title = title; return this; }
			public Builder SetContentText (string text) { n.Text = text; return this; }
			/// <summary>
			/// This stub ignores the icon, while Android refuses to post a notification that has no
			/// valid small icon.
			/// </summary>
			public Builder SetSmallIcon (int icon) { return this; }

			public Builder SetAutoCancel (bool autoCancel)
			{
				n.Flags = autoCancel ? n.Flags | NotificationFlags.AutoCancel : n.Flags & ~NotificationFlags.AutoCancel;
				return this;
			}

			public Builder SetStyle (Style style)
			{
				if (style != null && style.Text != null)
					n.Text = style.Text;
				return this;
			}

			public Notification Build ()
			{
				return n;
			}
		}
	}

	// Prints each notification and keeps the shown ones (Active) for the host to list and open.
	public class NotificationManager : Java.Lang.Object
	{
		static readonly SortedDictionary<int, Notification> active = new SortedDictionary<int, Notification> ();

		public static IDictionary<int, Notification> Active {
			get { lock (active) return new Dictionary<int, Notification> (active); }
		}

		public void Notify (int id, Notification notification)
		{
			lock (active)
				active [id] = notification;
			Console.WriteLine ("[notification " + id + "] " + notification.Title + ": " + notification.Text);
		}

		public void Cancel (int id)
		{
			lock (active)
				active.Remove (id);
		}

		public void CancelAll ()
		{
			lock (active)
				active.Clear ();
		}

		// The host's tap on a notification: sends its content intent.
		public static bool Open (int id)
		{
			Notification n;
			lock (active) {
				if (!active.TryGetValue (id, out n))
					return false;
				if ((n.Flags & NotificationFlags.AutoCancel) != 0)
					active.Remove (id);
			}
			if (n.ContentIntent != null)
				n.ContentIntent.Send ();
			return true;
		}
	}

	[Flags]
	public enum PendingIntentFlags
	{
		OneShot = 0x40000000,
		UpdateCurrent = 0x8000000,
	}

	public sealed class PendingIntent : Java.Lang.Object
	{
		readonly Context context;
		readonly int kind, requestCode;
		readonly Intent intent;

		PendingIntent (Context context, int kind, int requestCode, Intent intent)
		{
			this.context = context;
			this.kind = kind;
			this.requestCode = requestCode;
			this.intent = intent;
		}

		/// <summary>
		/// This stub ignores the flags, and each call makes a new PendingIntent. On Android, a
		/// matching pending intent is reused or updated with UpdateCurrent, and a OneShot intent
		/// can be sent only once.
		/// </summary>
		public static PendingIntent GetActivity (Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent (context, 0, requestCode, intent);
		}

		public static PendingIntent GetBroadcast (Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent (context, 1, requestCode, intent);
		}

		// Same target as Android matches them: kind, request code, action and component.
		internal bool SameAs (PendingIntent other)
		{
			return kind == other.kind && requestCode == other.requestCode && intent.Action == other.intent.Action
				&& (intent.Component == null ? other.intent.Component == null : other.intent.Component != null && intent.Component.Type == other.intent.Component.Type);
		}

		public void Send ()
		{
			if (kind == 0)
				context.StartActivity (intent.AddFlags (ActivityFlags.NewTask));
			else
				context.SendBroadcast (intent);
		}
	}

	public enum AlarmType
	{
		RtcWakeup = 0,
	}

	// Fires each pending intent on the UI thread when its time (Unix milliseconds) comes; setting
	// the same pending intent again replaces the earlier alarm.
	public class AlarmManager : Java.Lang.Object
	{
		readonly List<Tuple<PendingIntent, Action>> alarms = new List<Tuple<PendingIntent, Action>> ();

		public void Set (AlarmType type, long triggerAtMillis, PendingIntent operation)
		{
			Cancel (operation);
			Action fire = null;
			fire = () => {
				lock (alarms)
					alarms.RemoveAll (a => a.Item2 == fire);
				operation.Send ();
			};
			lock (alarms)
				alarms.Add (Tuple.Create (operation, fire));
			Looper.MainLooper.PostAt (fire, triggerAtMillis);
		}

		public void Cancel (PendingIntent operation)
		{
			lock (alarms) {
				foreach (var a in alarms.Where (a => a.Item1.SameAs (operation)))
					Looper.MainLooper.Remove (a.Item2);
				alarms.RemoveAll (a => a.Item1.SameAs (operation));
			}
		}
	}
}
