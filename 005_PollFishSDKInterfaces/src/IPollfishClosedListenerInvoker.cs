/*
 * Wraps a Java object that implements the closed-listener interface so C# can call it, and routes
 * Java-side calls back into managed listeners. The constructor validates the handle and keeps the
 * object's runtime class as a global reference. OnPollfishClosed looks up the Java method ID on
 * that class once and then invokes it, and Dispose releases the class reference.
 */
using System;
using Android.Runtime;

namespace PollFishSDK.Interfaces {
	[global::Android.Runtime.Register ("com/pollfish/interfaces/PollfishClosedListener", DoNotGenerateAcw=true)]
	internal partial class IPollfishClosedListenerInvoker : global::Java.Lang.Object, IPollfishClosedListener {
		IntPtr class_ref;

		static IntPtr java_class_ref = JNIEnv.FindClass ("com/pollfish/interfaces/PollfishClosedListener");

		public IPollfishClosedListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// A global reference keeps the object's actual class usable after this call for method
			// lookups; the temporary local reference is freed right away.
			IntPtr local_ref = JNIEnv.GetObjectClass (base.Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (IPollfishClosedListenerInvoker); }
		}

		public static IPollfishClosedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IPollfishClosedListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle),
						"com.pollfish.interfaces.PollfishClosedListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing the field makes a repeated Dispose skip a second DeleteGlobalRef.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		static Delegate cb_onPollfishClosed;
		static Delegate GetOnPollfishClosedHandler ()
		{
			if (cb_onPollfishClosed == null)
				cb_onPollfishClosed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnPollfishClosed);
			return cb_onPollfishClosed;
		}

		static void n_OnPollfishClosed (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves ownership of the incoming reference with the caller while
			// resolving the managed listener it belongs to.
			global::PollFishSDK.Interfaces.IPollfishClosedListener __this = global::Java.Lang.Object.GetObject<global::PollFishSDK.Interfaces.IPollfishClosedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnPollfishClosed ();
		}

		IntPtr id_onPollfishClosed;
		public void OnPollfishClosed ()
		{
			if (id_onPollfishClosed == IntPtr.Zero)
				id_onPollfishClosed = JNIEnv.GetMethodID (class_ref, "onPollfishClosed", "()V");
			JNIEnv.CallVoidMethod  (base.Handle, id_onPollfishClosed);
		}

	}
}
