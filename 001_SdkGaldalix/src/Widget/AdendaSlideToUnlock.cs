/*
 * Wraps the Java class sdk/adenda/widget/AdendaSlideToUnlock, a RelativeLayout, so managed code
 * can reach its two boolean getters and its click, CTA status, impression and unlock interface
 * members through JNI. Each member resolves a Java method ID once, keeps it in a static field, and
 * resolves it against the class that class_ref supplies. Each member also has a static handler and
 * an n_ entry point so Java can call back into a managed subclass. Calls can therefore flow either
 * way through the same virtual members, and managed overrides take part in both directions.
 */
using System;
using Android.Runtime;

namespace Sdk.Adenda.Widget {
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaSlideToUnlock']"
	[global::Android.Runtime.Register ("sdk/adenda/widget/AdendaSlideToUnlock", DoNotGenerateAcw=true)]
	public partial class AdendaSlideToUnlock : global::Android.Widget.RelativeLayout, global::Sdk.Adenda.Widget.IAdendaUnlockWidget {
		/// <summary>
		/// Global reference to the Java class; class_ref fills it on first access, and every
		/// instance and every method ID lookup below shares it.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass takes the field by ref, so the class is looked up only while java_class_handle
		/// is still zero; later reads return the cached handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/widget/AdendaSlideToUnlock", ref java_class_handle);
			}
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes ownership of javaReference or leaves it with the caller.
		/// </summary>
		protected AdendaSlideToUnlock (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
		static IntPtr id_ctor_Landroid_content_Context_;

		/// <summary>
		/// ThresholdClass and ThresholdType together choose the dispatch path in every member: an
		/// exact AdendaSlideToUnlock uses Java virtual dispatch, and anything else targets this
		/// Java class nonvirtually.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AdendaSlideToUnlock); }
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of getDisableBackgroundAutofill; it stays null
		/// until the runtime asks for the handler named in the Register attribute.
		/// </summary>
		static Delegate cb_getDisableBackgroundAutofill;
#pragma warning disable 0169
		/// <summary>
		/// Reached by name through the Register attribute when a managed subclass is bound to Java;
		/// it builds the delegate once and returns the same one on every later request.
		/// </summary>
		static Delegate GetGetDisableBackgroundAutofillHandler ()
		{
			if (cb_getDisableBackgroundAutofill == null)
				cb_getDisableBackgroundAutofill = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDisableBackgroundAutofill);
			return cb_getDisableBackgroundAutofill;
		}

		static bool n_GetDisableBackgroundAutofill (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer: the JNI reference belongs to the calling Java frame, so the wrapper
			// is found or made without taking ownership of it.
			global::Sdk.Adenda.Widget.AdendaSlideToUnlock __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaSlideToUnlock> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads through the virtual property, so a managed subclass override supplies the
			// value that Java receives.
			return __this.DisableBackgroundAutofill;
		}
#pragma warning restore 0169

		static IntPtr id_getDisableBackgroundAutofill;
		public virtual unsafe bool DisableBackgroundAutofill {
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaSlideToUnlock']/method[@name='getDisableBackgroundAutofill' and count(parameter)=0]"
			[Register ("getDisableBackgroundAutofill", "()Z", "GetGetDisableBackgroundAutofillHandler")]
			get {
				// The method ID is resolved against class_ref and cached; the lookup runs again
				// only while the field is still zero.
				if (id_getDisableBackgroundAutofill == IntPtr.Zero)
					id_getDisableBackgroundAutofill = JNIEnv.GetMethodID (class_ref, "getDisableBackgroundAutofill", "()Z");
				try {

					// For a managed subclass, a Java virtual call would reach the registered
					// override again and loop if that override called base; the nonvirtual call
					// runs this Java class's own getter instead. That branch looks up its method
					// ID from ThresholdClass on every call.
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod  (Handle, id_getDisableBackgroundAutofill);
					else
						return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDisableBackgroundAutofill", "()Z"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Plays the same role for getMaintainAspectRatio as cb_getDisableBackgroundAutofill does
		/// for its getter.
		/// </summary>
		static Delegate cb_getMaintainAspectRatio;
#pragma warning disable 0169
		static Delegate GetGetMaintainAspectRatioHandler ()
		{
			if (cb_getMaintainAspectRatio == null)
				cb_getMaintainAspectRatio = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetMaintainAspectRatio);
			return cb_getMaintainAspectRatio;
		}

		static bool n_GetMaintainAspectRatio (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.AdendaSlideToUnlock __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaSlideToUnlock> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MaintainAspectRatio;
		}
#pragma warning restore 0169

		static IntPtr id_getMaintainAspectRatio;
		/// <summary>
		/// Follows the same lookup and dispatch pattern as DisableBackgroundAutofill; ()Z means the
		/// Java getter takes no arguments and returns a boolean.
		/// </summary>
		public virtual unsafe bool MaintainAspectRatio {
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaSlideToUnlock']/method[@name='getMaintainAspectRatio' and count(parameter)=0]"
			[Register ("getMaintainAspectRatio", "()Z", "GetGetMaintainAspectRatioHandler")]
			get {
				if (id_getMaintainAspectRatio == IntPtr.Zero)
					id_getMaintainAspectRatio = JNIEnv.GetMethodID (class_ref, "getMaintainAspectRatio", "()Z");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod  (Handle, id_getMaintainAspectRatio);
					else
						return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMaintainAspectRatio", "()Z"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for Java calls to the no-argument onClick; it is built on the first handler
		/// request.
		/// </summary>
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
			global::Sdk.Adenda.Widget.AdendaSlideToUnlock __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaSlideToUnlock> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Invokes the virtual OnClick, so a managed override runs; a base call from that
			// override goes back to Java through the nonvirtual branch.
			__this.OnClick ();
		}
#pragma warning restore 0169

		static IntPtr id_onClick;
		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaSlideToUnlock']/method[@name='onClick' and count(parameter)=0]"
		[Register ("onClick", "()V", "GetOnClickHandler")]
		public virtual unsafe void OnClick ()
		{
			// This onClick has the signature ()V, meaning no view argument and no result, so it is
			// not the View.IOnClickListener form.
			if (id_onClick == IntPtr.Zero)
				id_onClick = JNIEnv.GetMethodID (class_ref, "onClick", "()V");
			try {

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_onClick);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onClick", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Delegate for Java calls to onCtaEnabledChanged; its Action takes the JNI environment,
		/// the instance and one object reference.
		/// </summary>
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
			global::Sdk.Adenda.Widget.AdendaSlideToUnlock __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaSlideToUnlock> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The CTA status arrives as a Java object reference, not as an int. It is wrapped the
			// same way as the widget, without taking ownership.
			global::Sdk.Adenda.Widget.AdendaUnlockWidgetCTA_STATUS p0 = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaUnlockWidgetCTA_STATUS> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnCtaEnabledChanged (p0);
		}
#pragma warning restore 0169

		static IntPtr id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_;
		[Register ("onCtaEnabledChanged", "(Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;)V", "GetOnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_Handler")]
		public virtual unsafe void OnCtaEnabledChanged (global::Sdk.Adenda.Widget.AdendaUnlockWidgetCTA_STATUS p0)
		{
			if (id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ == IntPtr.Zero)
				id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ = JNIEnv.GetMethodID (class_ref, "onCtaEnabledChanged", "(Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;)V");
			try {
				// A one-element JValue array on the stack carries the single argument and lives
				// only for this call.
				JValue* __args = stackalloc JValue [1];
				// JValue holds p0's Java handle, so Java receives the same CTA_STATUS object that
				// the caller passed in.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onCtaEnabledChanged", "(Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for Java calls to onNewImpression, created on the first request and reused
		/// after that.
		/// </summary>
		static Delegate cb_onNewImpression;
#pragma warning disable 0169
		static Delegate GetOnNewImpressionHandler ()
		{
			if (cb_onNewImpression == null)
				cb_onNewImpression = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnNewImpression);
			return cb_onNewImpression;
		}

		static void n_OnNewImpression (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.AdendaSlideToUnlock __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaSlideToUnlock> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Runs when Java invokes onNewImpression on an instance bound to a managed type, and
			// forwards to the virtual method.
			__this.OnNewImpression ();
		}
#pragma warning restore 0169

		static IntPtr id_onNewImpression;
		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaSlideToUnlock']/method[@name='onNewImpression' and count(parameter)=0]"
		[Register ("onNewImpression", "()V", "GetOnNewImpressionHandler")]
		public virtual unsafe void OnNewImpression ()
		{
			// Resolved once against class_ref; ()V means no arguments and no result.
			if (id_onNewImpression == IntPtr.Zero)
				id_onNewImpression = JNIEnv.GetMethodID (class_ref, "onNewImpression", "()V");
			try {

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_onNewImpression);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onNewImpression", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Delegate for Java calls to setAdendaUnlockInterface; it receives the interface as a raw
		/// object reference.
		/// </summary>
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
			global::Sdk.Adenda.Widget.AdendaSlideToUnlock __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaSlideToUnlock> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The unlock interface arrives as a Java reference and is wrapped as
			// IAdendaUnlockInterface, leaving ownership with the caller.
			global::Sdk.Adenda.Widget.IAdendaUnlockInterface p0 = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.IAdendaUnlockInterface> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetAdendaUnlockInterface (p0);
		}
#pragma warning restore 0169

		static IntPtr id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_;
		[Register ("setAdendaUnlockInterface", "(Lsdk/adenda/widget/AdendaUnlockInterface;)V", "GetSetAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_Handler")]
		public virtual unsafe void SetAdendaUnlockInterface (global::Sdk.Adenda.Widget.IAdendaUnlockInterface p0)
		{
			if (id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ == IntPtr.Zero)
				id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ = JNIEnv.GetMethodID (class_ref, "setAdendaUnlockInterface", "(Lsdk/adenda/widget/AdendaUnlockInterface;)V");
			try {
				// As in OnCtaEnabledChanged, the interface travels as a single stack-allocated
				// JValue that holds its Java handle.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAdendaUnlockInterface", "(Lsdk/adenda/widget/AdendaUnlockInterface;)V"), __args);
			} finally {
			}
		}

	}
}
