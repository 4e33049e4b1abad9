/*
 * Wraps a Java object implementing the survey-received listener so C# can invoke it, while
 * n_OnPollfishSurveyReceived_ZI carries Java calls into managed listeners. Construction validates
 * the handle's Java type, then holds a global reference to the object's runtime class.
 * OnPollfishSurveyReceived resolves the method ID on first use, packs both arguments into JNI
 * values and calls the method; Dispose frees the class reference.
 */
using System;
using Android.Runtime;

namespace PollFishSDK.Interfaces {
	[global::Android.Runtime.Register ("com/pollfish/interfaces/PollfishSurveyReceivedListener", DoNotGenerateAcw=true)]
	internal partial class IPollfishSurveyReceivedListenerInvoker : global::Java.Lang.Object, IPollfishSurveyReceivedListener {
		IntPtr class_ref;

		static IntPtr java_class_ref = JNIEnv.FindClass ("com/pollfish/interfaces/PollfishSurveyReceivedListener");

		public IPollfishSurveyReceivedListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one so it stays valid for later
			// method lookups, then the local one is deleted.
			IntPtr local_ref = JNIEnv.GetObjectClass (base.Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (IPollfishSurveyReceivedListenerInvoker); }
		}

		public static IPollfishSurveyReceivedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IPollfishSurveyReceivedListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle),
						"com.pollfish.interfaces.PollfishSurveyReceivedListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Guarding on zero and resetting afterwards means a second Dispose does not delete the
			// global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		static Delegate cb_onPollfishSurveyReceived_ZI;
		static Delegate GetOnPollfishSurveyReceived_ZIHandler ()
		{
			if (cb_onPollfishSurveyReceived_ZI == null)
				cb_onPollfishSurveyReceived_ZI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, int>) n_OnPollfishSurveyReceived_ZI);
			return cb_onPollfishSurveyReceived_ZI;
		}

		static void n_OnPollfishSurveyReceived_ZI (IntPtr jnienv, IntPtr native__this, bool p0, int p1)
		{
			global::PollFishSDK.Interfaces.IPollfishSurveyReceivedListener __this = global::Java.Lang.Object.GetObject<global::PollFishSDK.Interfaces.IPollfishSurveyReceivedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnPollfishSurveyReceived (p0, p1);
		}

		IntPtr id_onPollfishSurveyReceived_ZI;
		public unsafe void OnPollfishSurveyReceived (bool p0, int p1)
		{
			if (id_onPollfishSurveyReceived_ZI == IntPtr.Zero)
				id_onPollfishSurveyReceived_ZI = JNIEnv.GetMethodID (class_ref, "onPollfishSurveyReceived", "(ZI)V");
			// Slots follow the signature order: p0 = false, p1 = 3 puts false in slot 0 and 3 in
			// slot 1.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (base.Handle, id_onPollfishSurveyReceived_ZI, __args);
		}

	}
}
