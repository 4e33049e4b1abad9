/*
 * Lets C# call a Java object that implements the opened-listener interface, and lets Java calls
 * reach managed implementations through n_OnPollfishOpened. Construction first checks the handle's
 * Java type, then stores a global reference to the object's runtime class. OnPollfishOpened
 * resolves the method ID on that class on first use and calls it through JNI; Dispose deletes the
 * class reference.
 */
using System;
using Android.Runtime;

namespace PollFishSDK.Interfaces {
	[global::Android.Runtime.Register ("com/pollfish/interfaces/PollfishOpenedListener", DoNotGenerateAcw=true)]
	internal partial class IPollfishOpenedListenerInvoker : global::Java.Lang.Object, IPollfishOpenedListener {
		IntPtr class_ref;

		static IntPtr java_class_ref = JNIEnv.FindClass ("com/pollfish/interfaces/PollfishOpenedListener");

		public IPollfishOpenedListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (base.Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (IPollfishOpenedListenerInvoker); }
		}

		public static IPollfishOpenedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IPollfishOpenedListener> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor, so a handle of the wrong Java type throws
		/// InvalidCastException before any wrapper exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle),
						"com.pollfish.interfaces.PollfishOpenedListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		static Delegate cb_onPollfishOpened;
		static Delegate GetOnPollfishOpenedHandler ()
		{
			if (cb_onPollfishOpened == null)
				cb_onPollfishOpened = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnPollfishOpened);
			return cb_onPollfishOpened;
		}

		static void n_OnPollfishOpened (IntPtr jnienv, IntPtr native__this)
		{
			// The handle is borrowed, not owned, while the managed listener behind it is looked
			// up.
			global::PollFishSDK.Interfaces.IPollfishOpenedListener __this = global::Java.Lang.Object.GetObject<global::PollFishSDK.Interfaces.IPollfishOpenedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnPollfishOpened ();
		}

		IntPtr id_onPollfishOpened;
		public void OnPollfishOpened ()
		{
			// The ID is fetched on the first call only and cached per instance; ()V names a method
			// with no parameters returning void.
			if (id_onPollfishOpened == IntPtr.Zero)
				id_onPollfishOpened = JNIEnv.GetMethodID (class_ref, "onPollfishOpened", "()V");
			JNIEnv.CallVoidMethod  (base.Handle, id_onPollfishOpened);
		}

	}
}
