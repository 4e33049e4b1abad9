// Stand-in for the phone's launcher and for the program's start: the app has no Main, Android
// starts it. This reads the head's AndroidManifest.xml, sets up the application context, opens
// the launcher activity (or a deep link given as the argument, e.g.
// jalvaria://deeplink.example/savings) and runs the UI thread. Meanwhile the screen is printed
// as text whenever it changes (Screen.cs), and commands typed or piped on stdin, one a line, are
// worked by the hands (Hands.cs). With piped input each command waits for its element to show
// (up to 20 s) and then for the screen to settle, so a file of commands plays as a session.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.OS;

namespace ObdeTec.Host
{
	public static class Program
	{
		static readonly CancellationTokenSource quit = new CancellationTokenSource ();
		static readonly object screenLock = new object ();
		static string shown, seen;
		static long changes;
		static bool piped;

		public static int Main (string[] args)
		{
			string link = args.Length > 0 ? args [0] : null;
			string manifest = Path.Combine (AppContext.BaseDirectory, "AndroidManifest.xml");
			global::Android.App.Application.LoadManifest (manifest);
			global::Android.App.Application.Context = new global::Android.App.Application ();
			// As on the phone, the app's documents folder (where it keeps its databases) is its own
			// files folder in the phone's storage.
			string files = Directory.CreateDirectory (Path.Combine (global::Android.App.Application.DataDir, "files")).FullName;
			System.Environment.SetEnvironmentVariable ("XDG_DOCUMENTS_DIR", files);
			var launcher = Launcher (manifest);
			Looper.MainLooper.Post (() => Start (launcher, link));
			Looper.MainLooper.Post (Watch, 100);
			new Thread (ReadCommands) { IsBackground = true, Name = "stdin" }.Start ();
			Looper.MainLooper.Loop (quit.Token);
			Console.Out.Flush ();
			// The app's own threads (sync, timers) end with the process, as when Android kills it.
			System.Environment.Exit (0);
			return 0;
		}

		// The activity whose intent filter has MAIN and LAUNCHER; manifest class names are the
		// lowercased namespace and the type name.
		static Type Launcher (string manifest)
		{
			XNamespace android = "http://schemas.android.com/apk/res/android";
			var name = (string)XDocument.Load (manifest).Descendants ("activity")
				.First (a => a.Elements ("intent-filter").Any (f =>
					f.Elements ("action").Any (x => (string)x.Attribute (android + "name") == "android.intent.action.MAIN")
					&& f.Elements ("category").Any (x => (string)x.Attribute (android + "name") == "android.intent.category.LAUNCHER")))
				.Attribute (android + "name");
			// The app's assemblies are the ones beside this program that build on the phone's API.
			foreach (var file in Directory.GetFiles (AppContext.BaseDirectory, "*.dll")) {
				Assembly assembly;
				try {
					assembly = Assembly.Load (AssemblyName.GetAssemblyName (file));
				} catch (Exception) {
					continue;
				}
				if (!assembly.GetReferencedAssemblies ().Any (n => n.Name == "Mono.Android"))
					continue;
				Type[] types;
				try {
					types = assembly.GetTypes ();
				} catch (ReflectionTypeLoadException e) {
					types = e.Types.Where (t => t != null).ToArray ();
				}
				var type = types.FirstOrDefault (t => t.Namespace != null && t.Namespace.ToLowerInvariant () + "." + t.Name == name);
				if (type != null)
					return type;
			}
			throw new InvalidOperationException ("The manifest's launcher activity " + name + " is not in the app's assemblies.");
		}

		static void Start (Type launcher, string link)
		{
			var context = global::Android.App.Application.Context;
			var intent = link == null
				? new Intent (context, launcher).SetAction ("android.intent.action.MAIN").AddCategory ("android.intent.category.LAUNCHER")
				: new Intent (Intent.ActionView, global::Android.Net.Uri.Parse (link)).AddCategory (Intent.CategoryBrowsable);
			context.StartActivity (intent.AddFlags (ActivityFlags.NewTask));
		}

		// Reads the screen every 100 ms on the UI thread; prints it once it has changed and held.
		static void Watch ()
		{
			string text;
			try {
				text = Screen.Read ().ToString ();
			} catch (Exception e) {
				text = "[screen] (unreadable: " + e.Message + ")\n[end]";
			}
			lock (screenLock) {
				if (text != seen) {
					seen = text;
					changes++;
				} else if (text != shown) {
					shown = text;
					Console.WriteLine (text);
				}
			}
			Looper.MainLooper.Post (Watch, 100);
		}

		static void ReadCommands ()
		{
			piped = Console.IsInputRedirected;
			// The phone shows its first screen before the hands start.
			while (Volatile.Read (ref shown) == null)
				Thread.Sleep (100);
			string line;
			while ((line = Console.ReadLine ()) != null) {
				line = line.Trim ();
				if (line.Length == 0 || line.StartsWith ("#", StringComparison.Ordinal))
					continue;
				if (piped)
					Console.WriteLine ("> " + line);
				if (line == "quit")
					break;
				Run (line);
				if (piped)
					Settle (500);
			}
			// At the end of a piped file, the last command's screen is let come first.
			if (piped)
				Settle (2000);
			quit.Cancel ();
		}

		// Works the command on the UI thread; when piped, retries while its element is not shown.
		static void Run (string line)
		{
			var deadline = DateTime.UtcNow.AddSeconds (piped ? 20 : 0);
			while (true) {
				string report = null;
				Exception error = null;
				using (var done = new ManualResetEventSlim ()) {
					Looper.MainLooper.Post (() => {
						try {
							report = Hands.Do (line);
						} catch (Exception e) {
							error = e;
						}
						done.Set ();
					});
					done.Wait ();
				}
				if (error is Hands.NotFound && DateTime.UtcNow < deadline) {
					Thread.Sleep (200);
					continue;
				}
				if (error != null)
					Console.WriteLine ("? " + (error is Hands.NotFound || error is ArgumentException ? error.Message : error.ToString ()));
				else if (report != null)
					Console.WriteLine ("? " + report);
				return;
			}
		}

		// Waits until the screen has not changed for the quiet time (at most 10 s).
		static void Settle (int quietMillis)
		{
			var deadline = DateTime.UtcNow.AddSeconds (10);
			long last = -1;
			Thread.Sleep (200);
			while (DateTime.UtcNow < deadline) {
				long now;
				lock (screenLock)
					now = shown == seen ? changes : -2;
				if (now == last && now >= 0)
					return;
				last = now;
				Thread.Sleep (quietMillis);
			}
		}
	}
}
