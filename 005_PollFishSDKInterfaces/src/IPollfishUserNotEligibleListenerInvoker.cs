/*
 * Lets C# invoke a Java object implementing the user-not-eligible listener, and routes Java calls
 * to managed implementations through n_OnUserNotEligible. The constructor checks the handle's Java
 * type and holds a global reference to its runtime class. OnUserNotEligible resolves the method ID
 * on that class the first time and calls it via JNI; Dispose deletes the class reference.
 */
using System;
using Android.Runtime;

namespace PollFishSDK.Interfaces {
	[global::Android.Runtime.Register ("com/pollfish/interfaces/PollfishUserNotEligibleListener", DoNotGenerateAcw=true)]
	internal partial class IPollfishUserNotEligibleListenerInvoker : global::Java.Lang.Object, IPollfishUserNotEligibleListener {
		IntPtr class_ref;

		static IntPtr java_class_ref = JNIEnv.FindClass ("com/pollfish/interfaces/PollfishUserNotEligibleListener");

		public IPollfishUserNotEligibleListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (base.Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (IPollfishUserNotEligibleListenerInvoker); }
		}

		public static IPollfishUserNotEligibleListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IPollfishUserNotEligibleListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Checked before the base constructor runs, so a handle of another Java type throws
			// InvalidCastException naming both classes.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle),
						"com.pollfish.interfaces.PollfishUserNotEligibleListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		static Delegate cb_onUserNotEligible;
		/// <summary>
		/// The callback delegate is created on first request and shared by all later requests.
		/// </summary>
		static Delegate GetOnUserNotEligibleHandler ()
		{
			if (cb_onUserNotEligible == null)
				cb_onUserNotEligible = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnUserNotEligible);
			return cb_onUserNotEligible;
		}

		static void n_OnUserNotEligible (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer borrows the reference while the managed listener for it is found.
			global::PollFishSDK.Interfaces.IPollfishUserNotEligibleListener __this = global::Java.Lang.Object.GetObject<global::PollFishSDK.Interfaces.IPollfishUserNotEligibleListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnUserNotEligible ();
		}

		IntPtr id_onUserNotEligible;
		public void OnUserNotEligible ()
		{
			// Cached after the first lookup; ()V means no parameters and a void return.
			if (id_onUserNotEligible == IntPtr.Zero)
				id_onUserNotEligible = JNIEnv.GetMethodID (class_ref, "onUserNotEligible", "()V");
			JNIEnv.CallVoidMethod  (base.Handle, id_onUserNotEligible);
		}

	}
}
