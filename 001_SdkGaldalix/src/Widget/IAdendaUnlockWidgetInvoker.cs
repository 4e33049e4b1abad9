/*
 * Wraps a Java object that implements the AdendaUnlockWidget interface so .NET code can call it,
 * and offers static entry points through which Java can call into a managed implementation. The
 * interface covers two boolean getters, a click, an impression notice, a call-to-action status
 * change and a setter for an AdendaUnlockInterface. Each of these has a cached static delegate for
 * Java-to-.NET dispatch and an n_ handler that resolves the managed peer and forwards the call.
 * Each also has an instance method that resolves the Java method ID once and calls it through JNI.
 * The constructor validates the handle and holds a global reference to its class until Dispose.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Sdk.Adenda.Widget {
	[global::Android.Runtime.Register ("sdk/adenda/widget/AdendaUnlockWidget", DoNotGenerateAcw=true)]
	internal partial class IAdendaUnlockWidgetInvoker : global::Java.Lang.Object, IAdendaUnlockWidget {

		/// <summary>
		/// Looked up once per process; only Validate uses it, as the interface type that incoming
		/// handles must be instances of.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("sdk/adenda/widget/AdendaUnlockWidget");
		/// <summary>
		/// Global reference to the concrete class of the wrapped object; every method ID below is
		/// resolved against it.
		/// </summary>
		IntPtr class_ref;

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IAdendaUnlockWidgetInvoker); }
		}

		public static new IAdendaUnlockWidget GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IAdendaUnlockWidget> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Evaluated before the base constructor stores the handle, so an object of the wrong
			// type is refused with InvalidCastException and never wrapped.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						JNIEnv.GetClassNameFromInstance (handle), "sdk.adenda.widget.AdendaUnlockWidget"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Frees the global class reference once and zeroes it, so a repeated Dispose does
			// nothing more here before the base class releases the object handle.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAdendaUnlockWidgetInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class comes back as a local reference tied to the current JNI frame, so it is
			// copied into a global one that outlives the frame, and the local one is deleted.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_getDisableBackgroundAutofill;
#pragma warning disable 0169
		static Delegate GetGetDisableBackgroundAutofillHandler ()
		{
			// Built the first time Java registration asks for it and reused from the static field
			// afterwards.
			if (cb_getDisableBackgroundAutofill == null)
				cb_getDisableBackgroundAutofill = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDisableBackgroundAutofill);
			return cb_getDisableBackgroundAutofill;
		}

		static bool n_GetDisableBackgroundAutofill (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer: the handle belongs to the Java caller, so finding the peer must
			// neither take it over nor free it.
			global::Sdk.Adenda.Widget.IAdendaUnlockWidget __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.IAdendaUnlockWidget> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DisableBackgroundAutofill;
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache; "()Z" is the JNI descriptor for a method that takes nothing and
		/// returns boolean.
		/// </summary>
		IntPtr id_getDisableBackgroundAutofill;
		public bool DisableBackgroundAutofill {
			get {
				if (id_getDisableBackgroundAutofill == IntPtr.Zero)
					id_getDisableBackgroundAutofill = JNIEnv.GetMethodID (class_ref, "getDisableBackgroundAutofill", "()Z");
				// Every read makes a fresh JNI call, so the value is never cached on the .NET
				// side.
				return JNIEnv.CallBooleanMethod  (Handle, id_getDisableBackgroundAutofill);
			}
		}

		static Delegate cb_getMaintainAspectRatio;
#pragma warning disable 0169
		static Delegate GetGetMaintainAspectRatioHandler ()
		{
			if (cb_getMaintainAspectRatio == null)
				cb_getMaintainAspectRatio = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetMaintainAspectRatio);
			return cb_getMaintainAspectRatio;
		}

		/// <summary>
		/// Same dispatch as n_GetDisableBackgroundAutofill, returning the managed peer's
		/// MaintainAspectRatio to Java.
		/// </summary>
		static bool n_GetMaintainAspectRatio (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.IAdendaUnlockWidget __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.IAdendaUnlockWidget> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MaintainAspectRatio;
		}
#pragma warning restore 0169

		IntPtr id_getMaintainAspectRatio;
		public bool MaintainAspectRatio {
			get {
				if (id_getMaintainAspectRatio == IntPtr.Zero)
					id_getMaintainAspectRatio = JNIEnv.GetMethodID (class_ref, "getMaintainAspectRatio", "()Z");
				// Like DisableBackgroundAutofill, this is read from the Java object on each
				// access.
				return JNIEnv.CallBooleanMethod  (Handle, id_getMaintainAspectRatio);
			}
		}

		static Delegate cb_onClick;
#pragma warning disable 0169
		static Delegate GetOnClickHandler ()
		{
			if (cb_onClick == null)
				cb_onClick = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnClick);
			return cb_onClick;
		}

		static void n_OnClick (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.IAdendaUnlockWidget __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.IAdendaUnlockWidget> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnClick ();
		}
#pragma warning restore 0169

		IntPtr id_onClick;
		public void OnClick ()
		{
			// "()V" selects the onClick that takes no arguments and returns void; nothing is
			// marshalled.
			if (id_onClick == IntPtr.Zero)
				id_onClick = JNIEnv.GetMethodID (class_ref, "onClick", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_onClick);
		}

		static Delegate cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_;
#pragma warning disable 0169
		static Delegate GetOnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_Handler ()
		{
			if (cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ == null)
				cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_);
			return cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_;
		}

		static void n_OnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Sdk.Adenda.Widget.IAdendaUnlockWidget __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.IAdendaUnlockWidget> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The status arrives as a Java object handle and is wrapped as an
			// AdendaUnlockWidgetCTA_STATUS, without taking ownership, before being forwarded.
			global::Sdk.Adenda.Widget.AdendaUnlockWidgetCTA_STATUS p0 = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaUnlockWidgetCTA_STATUS> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnCtaEnabledChanged (p0);
		}
#pragma warning restore 0169

		IntPtr id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_;
		public unsafe void OnCtaEnabledChanged (global::Sdk.Adenda.Widget.AdendaUnlockWidgetCTA_STATUS p0)
		{
			if (id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ == IntPtr.Zero)
				id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ = JNIEnv.GetMethodID (class_ref, "onCtaEnabledChanged", "(Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;)V");
			JValue* __args = stackalloc JValue [1];
			// The status is already a Java object, so its existing handle goes straight into the
			// argument; no local reference is created here, so none needs deleting, unlike the
			// string case in the dialog listener.
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_, __args);
		}

		static Delegate cb_onNewImpression;
#pragma warning disable 0169
		static Delegate GetOnNewImpressionHandler ()
		{
			if (cb_onNewImpression == null)
				cb_onNewImpression = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnNewImpression);
			return cb_onNewImpression;
		}

		/// <summary>
		/// Forwards Java's onNewImpression to the managed peer with no arguments.
		/// </summary>
		static void n_OnNewImpression (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.IAdendaUnlockWidget __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.IAdendaUnlockWidget> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnNewImpression ();
		}
#pragma warning restore 0169

		IntPtr id_onNewImpression;
		public void OnNewImpression ()
		{
			if (id_onNewImpression == IntPtr.Zero)
				id_onNewImpression = JNIEnv.GetMethodID (class_ref, "onNewImpression", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_onNewImpression);
		}

		static Delegate cb_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_;
#pragma warning disable 0169
		static Delegate GetSetAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_Handler ()
		{
			if (cb_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ == null)
				cb_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_);
			return cb_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_;
		}

		static void n_SetAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Sdk.Adenda.Widget.IAdendaUnlockWidget __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.IAdendaUnlockWidget> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming interface handle is wrapped as IAdendaUnlockInterface, again leaving
			// ownership with Java.
			global::Sdk.Adenda.Widget.IAdendaUnlockInterface p0 = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.IAdendaUnlockInterface> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetAdendaUnlockInterface (p0);
		}
#pragma warning restore 0169

		IntPtr id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_;
		public unsafe void SetAdendaUnlockInterface (global::Sdk.Adenda.Widget.IAdendaUnlockInterface p0)
		{
			if (id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ == IntPtr.Zero)
				id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ = JNIEnv.GetMethodID (class_ref, "setAdendaUnlockInterface", "(Lsdk/adenda/widget/AdendaUnlockInterface;)V");
			JValue* __args = stackalloc JValue [1];
			// Passes the wrapped interface object's handle as the only argument, in the same way
			// as the status in OnCtaEnabledChanged.
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_, __args);
		}
	}
}
