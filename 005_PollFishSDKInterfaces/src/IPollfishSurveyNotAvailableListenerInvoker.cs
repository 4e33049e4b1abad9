/*
 * Lets managed code call a Java object implementing the survey-not-available listener, and lets
 * Java calls reach managed implementations via n_OnPollfishSurveyNotAvailable. The constructor
 * rejects handles of another Java type and pins the object's runtime class with a global
 * reference. OnPollfishSurveyNotAvailable resolves its method ID once on that class and calls it
 * through JNI; Dispose releases the class reference.
 */
using System;
using Android.Runtime;

namespace PollFishSDK.Interfaces {
	[global::Android.Runtime.Register ("com/pollfish/interfaces/PollfishSurveyNotAvailableListener", DoNotGenerateAcw=true)]
	internal partial class IPollfishSurveyNotAvailableListenerInvoker : global::Java.Lang.Object, IPollfishSurveyNotAvailableListener {
		/// <summary>
		/// Global reference to the wrapped object's runtime class, used for method lookups and
		/// released in Dispose; zero once disposed.
		/// </summary>
		IntPtr class_ref;

		static IntPtr java_class_ref = JNIEnv.FindClass ("com/pollfish/interfaces/PollfishSurveyNotAvailableListener");

		public IPollfishSurveyNotAvailableListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (base.Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (IPollfishSurveyNotAvailableListenerInvoker); }
		}

		public static IPollfishSurveyNotAvailableListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IPollfishSurveyNotAvailableListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle),
						"com.pollfish.interfaces.PollfishSurveyNotAvailableListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		static Delegate cb_onPollfishSurveyNotAvailable;
		/// <summary>
		/// Builds the native-callable delegate for n_OnPollfishSurveyNotAvailable once and returns
		/// that same instance on later calls.
		/// </summary>
		static Delegate GetOnPollfishSurveyNotAvailableHandler ()
		{
			if (cb_onPollfishSurveyNotAvailable == null)
				cb_onPollfishSurveyNotAvailable = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnPollfishSurveyNotAvailable);
			return cb_onPollfishSurveyNotAvailable;
		}

		static void n_OnPollfishSurveyNotAvailable (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the reference owned by the caller while the matching managed
			// listener is resolved.
			global::PollFishSDK.Interfaces.IPollfishSurveyNotAvailableListener __this = global::Java.Lang.Object.GetObject<global::PollFishSDK.Interfaces.IPollfishSurveyNotAvailableListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnPollfishSurveyNotAvailable ();
		}

		IntPtr id_onPollfishSurveyNotAvailable;
		public void OnPollfishSurveyNotAvailable ()
		{
			// The method ID is looked up on the first call only and cached per instance; ()V names
			// a method with no parameters returning void.
			if (id_onPollfishSurveyNotAvailable == IntPtr.Zero)
				id_onPollfishSurveyNotAvailable = JNIEnv.GetMethodID (class_ref, "onPollfishSurveyNotAvailable", "()V");
			JNIEnv.CallVoidMethod  (base.Handle, id_onPollfishSurveyNotAvailable);
		}

	}
}
