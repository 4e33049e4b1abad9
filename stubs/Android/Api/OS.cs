// Stand-in for Android.OS: one UI thread (the main Looper) that the host pumps, Handler on it,
// Bundle, Build and the few process and storage calls the app makes. No phone behind it.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
	public sealed class Looper
	{
		static readonly Looper main = new Looper ();
		readonly List<Tuple<long, long, Action>> queue = new List<Tuple<long, long, Action>> ();
		long seq;
		Thread thread;

		public static Looper MainLooper {
			get { return main; }
		}

		// The UI thread is the one that pumps; before anyone pumps, every thread counts as it.
		public Thread Thread {
			get { return thread; }
		}

		public bool IsCurrentThread {
			get { return thread == null || thread == Thread.CurrentThread; }
		}

		static long Now {
			get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds (); }
		}

		public void Post (Action action, long delayMillis = 0)
		{
			PostAt (action, Now + Math.Max (0, delayMillis));
		}

		// Runs the action at a wall-clock time (Unix milliseconds, as AlarmManager takes).
		public void PostAt (Action action, long atMillis)
		{
			lock (queue) {
				queue.Add (Tuple.Create (atMillis, ++seq, action));
				Monitor.PulseAll (queue);
			}
		}

		public void Remove (Action action)
		{
			lock (queue)
				queue.RemoveAll (t => t.Item3 == action);
		}

		// Runs the action now when on the UI thread, else queues it for the UI thread.
		public void Run (Action action)
		{
			if (IsCurrentThread)
				action ();
			else
				Post (action);
		}

		Action Next (CancellationToken token)
		{
			lock (queue) {
				while (true) {
					Tuple<long, long, Action> first = null;
					foreach (var t in queue)
						if (first == null || t.Item1 < first.Item1 || (t.Item1 == first.Item1 && t.Item2 < first.Item2))
							first = t;
					long now = Now;
					if (first != null && first.Item1 <= now) {
						queue.Remove (first);
						return first.Item3;
					}
					if (token.IsCancellationRequested)
						return null;
					int ms = first == null ? 200 : (int)Math.Min (200, first.Item1 - now);
					Monitor.Wait (queue, Math.Max (1, ms));
				}
			}
		}

		// Pumps on the calling thread until the token is cancelled.
		public void Loop (CancellationToken token)
		{
			Attach ();
			using (token.Register (() => { lock (queue) Monitor.PulseAll (queue); })) {
				while (!token.IsCancellationRequested) {
					var a = Next (token);
					if (a != null)
						Invoke (a);
				}
			}
		}

		// The pumping thread becomes the UI thread, and an await on it resumes on it, as on a phone.
		void Attach ()
		{
			thread = Thread.CurrentThread;
			if (!(SynchronizationContext.Current is UiContext))
				SynchronizationContext.SetSynchronizationContext (new UiContext (this));
		}

		sealed class UiContext : SynchronizationContext
		{
			readonly Looper looper;

			public UiContext (Looper looper)
			{
				this.looper = looper;
			}

			public override void Post (SendOrPostCallback d, object state)
			{
				looper.Post (() => d (state));
			}

			public override void Send (SendOrPostCallback d, object state)
			{
				if (looper.IsCurrentThread) {
					d (state);
					return;
				}
				using (var done = new ManualResetEventSlim ()) {
					looper.Post (() => { try { d (state); } finally { done.Set (); } });
					done.Wait ();
				}
			}

			public override SynchronizationContext CreateCopy ()
			{
				return this;
			}
		}

		static void Invoke (Action a)
		{
			try {
				a ();
			} catch (Exception e) {
				Console.WriteLine ("[ui thread] unhandled: " + e);
			}
		}
	}

	public class Message : Java.Lang.Object
	{
		public int What { get; set; }
	}

	public class Handler : Java.Lang.Object
	{
		readonly Looper looper;
		readonly List<Action> pending = new List<Action> ();

		public Handler () : this (Looper.MainLooper)
		{
		}

		public Handler (Looper looper)
		{
			this.looper = looper ?? Looper.MainLooper;
		}

		public virtual void HandleMessage (Message msg)
		{
		}

		public bool Post (Action action)
		{
			looper.Post (action);
			return true;
		}

		public bool SendEmptyMessageDelayed (int what, long delayMillis)
		{
			Action message = null;
			message = () => { lock (pending) pending.Remove (message); HandleMessage (new Message { What = what }); };
			lock (pending)
				pending.Add (message);
			looper.Post (message, delayMillis);
			return true;
		}

		// Drops the messages not yet handled (the token is ignored: nothing posts with one).
		public void RemoveCallbacksAndMessages (Java.Lang.Object token)
		{
			lock (pending) {
				foreach (var message in pending)
					looper.Remove (message);
				pending.Clear ();
			}
		}
	}

	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public Bundle ()
		{
		}

		public void PutString (string key, string value)
		{
			values [key] = value;
		}

		public string GetString (string key)
		{
			object v;
			return values.TryGetValue (key, out v) ? v as string : null;
		}
	}

	public interface IBinder : IJavaObject
	{
	}

	public enum BuildVersionCodes
	{
		Lollipop = 21,
		M = 23,
	}

	public static class Build
	{
		public static class VERSION
		{
			public static BuildVersionCodes SdkInt {
				get { return BuildVersionCodes.M; }
			}
		}
	}

	public static class Process
	{
		public static int MyPid ()
		{
			return Environment.ProcessId;
		}

		public static void KillProcess (int pid)
		{
			Console.WriteLine ("[process] killed");
			System.Environment.Exit (0);
		}
	}

	public class PowerManager : Java.Lang.Object
	{
		public bool IsScreenOn {
			get { return true; }
		}

		public bool IsInteractive {
			get { return true; }
		}
	}

	public static class Environment
	{
		public const string DirectoryDownloads = "Download";

		internal static int ProcessId {
			get { return System.Environment.ProcessId; }
		}

		// External storage is a folder under the data folder.
		public static Java.IO.File GetExternalStoragePublicDirectory (string type)
		{
			var dir = System.IO.Path.Combine (Android.App.Application.DataDir, "sdcard", type);
			System.IO.Directory.CreateDirectory (dir);
			return new Java.IO.File (dir);
		}
	}
}
