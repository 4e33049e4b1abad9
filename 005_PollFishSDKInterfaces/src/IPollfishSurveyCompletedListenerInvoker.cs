/*
 * Wraps a Java object implementing the survey-completed listener so C# calls reach it, and turns
 * Java calls into managed ones through n_OnPollfishSurveyCompleted_ZI. The constructor checks the
 * handle's type before the base class takes it, then keeps a global reference to the runtime
 * class. The first OnPollfishSurveyCompleted call resolves and caches the method ID, and Dispose
 * frees the class reference.
 */
using System;
using Android.Runtime;

namespace PollFishSDK.Interfaces {
	[global::Android.Runtime.Register ("com/pollfish/interfaces/PollfishSurveyCompletedListener", DoNotGenerateAcw=true)]
	internal partial class IPollfishSurveyCompletedListenerInvoker : global::Java.Lang.Object, IPollfishSurveyCompletedListener {
		IntPtr class_ref;

		static IntPtr java_class_ref = JNIEnv.FindClass ("com/pollfish/interfaces/PollfishSurveyCompletedListener");

		public IPollfishSurveyCompletedListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (base.Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (IPollfishSurveyCompletedListenerInvoker); }
		}

		public static IPollfishSurveyCompletedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IPollfishSurveyCompletedListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs before the base constructor, so a handle of the wrong Java type is rejected
			// with InvalidCastException before any wrapper is built.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle),
						"com.pollfish.interfaces.PollfishSurveyCompletedListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		static Delegate cb_onPollfishSurveyCompleted_ZI;
		static Delegate GetOnPollfishSurveyCompleted_ZIHandler ()
		{
			if (cb_onPollfishSurveyCompleted_ZI == null)
				cb_onPollfishSurveyCompleted_ZI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, int>) n_OnPollfishSurveyCompleted_ZI);
			return cb_onPollfishSurveyCompleted_ZI;
		}

		static void n_OnPollfishSurveyCompleted_ZI (IntPtr jnienv, IntPtr native__this, bool p0, int p1)
		{
			global::PollFishSDK.Interfaces.IPollfishSurveyCompletedListener __this = global::Java.Lang.Object.GetObject<global::PollFishSDK.Interfaces.IPollfishSurveyCompletedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnPollfishSurveyCompleted (p0, p1);
		}

		IntPtr id_onPollfishSurveyCompleted_ZI;
		public unsafe void OnPollfishSurveyCompleted (bool p0, int p1)
		{
			if (id_onPollfishSurveyCompleted_ZI == IntPtr.Zero)
				id_onPollfishSurveyCompleted_ZI = JNIEnv.GetMethodID (class_ref, "onPollfishSurveyCompleted", "(ZI)V");
			// Arguments go in a two-slot stack buffer in signature order: for example p0 = true,
			// p1 = 5 puts true in slot 0 and 5 in slot 1.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (base.Handle, id_onPollfishSurveyCompleted_ZI, __args);
		}

	}
}
