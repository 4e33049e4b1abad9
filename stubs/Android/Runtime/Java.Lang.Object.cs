// Stand-in for Xamarin.Android's Java.Lang.Object: there is no Java VM here. Each managed peer
// gets a made-up handle, and a table from handle to peer lets GetObject find it again.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Object", DoNotGenerateAcw=true)]
	public class Object : IJavaObject, IDisposable
	{
		static readonly Dictionary<IntPtr, WeakReference> peers = new Dictionary<IntPtr, WeakReference> ();
		static long last_handle;

		IntPtr handle;

		public Object ()
		{
			SetHandle (NewHandle (), JniHandleOwnership.TransferLocalRef);
		}

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle (handle, transfer);
		}

		public IntPtr Handle {
			get { return handle; }
		}

		protected virtual IntPtr ThresholdClass {
			get { return JNIEnv.FindClass ("java/lang/Object"); }
		}

		protected virtual Type ThresholdType {
			get { return typeof (Object); }
		}

		internal static IntPtr NewHandle ()
		{
			return new IntPtr (System.Threading.Interlocked.Increment (ref last_handle));
		}

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			lock (peers) {
				if (handle != IntPtr.Zero)
					peers.Remove (handle);
				handle = value;
				if (handle != IntPtr.Zero)
					peers [handle] = new WeakReference (this);
			}
		}

		internal static object PeekObject (IntPtr handle)
		{
			lock (peers) {
				WeakReference peer;
				return peers.TryGetValue (handle, out peer) ? peer.Target : null;
			}
		}

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer)
			where T : class, IJavaObject
		{
			// An unknown handle gives null here; Xamarin.Android would create a new managed peer
			// for it.
			return PeekObject (handle) as T;
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer)
			where T : class, IJavaObject
		{
			return GetObject<T> (handle, transfer);
		}

		public void Dispose ()
		{
			Dispose (true);
			SetHandle (IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
		}
	}
}
