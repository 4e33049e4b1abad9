/*
 * Lets managed code call a Java widget class and lets Java call back into managed overrides of the
 * same methods. Each Java method has a managed wrapper that calls through a cached JNI method ID.
 * It also has a static n_ callback and a lazily built delegate so Java can reach the managed side.
 * The class reference and every method ID are looked up on first use and kept in static fields
 * shared by all instances. Each wrapper compares GetType() with ThresholdType to choose virtual or
 * non-virtual dispatch, so managed subclasses can override a method and still reach the Java
 * implementation.
 */
using System;
using Android.Runtime;

namespace Sdk.Adenda.Widget {
	[global::Android.Runtime.Register ("sdk/adenda/widget/AdendaGlowpad", DoNotGenerateAcw=true)]
	public partial class AdendaGlowpad : global::Sdk.Adenda.Glowpad.GlowPadView, global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener, global::Sdk.Adenda.Widget.IAdendaUnlockWidget {
		/// <summary>
		/// Cached JNI class reference for sdk/adenda/widget/AdendaGlowpad, filled on first use of
		/// class_ref and reused afterwards.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor_Landroid_content_Context_;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;

		/// <summary>
		/// Wraps an existing Java object instead of creating one; transfer says whether this
		/// wrapper takes over the JNI reference in javaReference or leaves it with the caller. This
		/// is the constructor signature GetObject relies on when it must build a managed peer for a
		/// Java instance, as the n_ callbacks below do.
		/// </summary>
		protected AdendaGlowpad (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

	/// <summary>
	/// Mirrors two int fields of the Java class, and each Register name maps a constant to its Java
	/// field. Because C# const values are copied into callers at compile time, 1 and 0 must match
	/// the Java side, and callers must be rebuilt if they ever change.
	/// </summary>
	public static class InterfaceConsts {

		// The following are fields from: sdk/adenda/widget/AdendaGlowpad

		[Register ("CENTER_HANDLE")]
		public const int CenterHandle = 1;

		[Register ("NO_HANDLE")]
		public const int NoHandle = 0;

	}

		/// <summary>
		/// FindClass fills java_class_handle on the first read and returns the stored handle
		/// afterwards, so every method-ID lookup below resolves against the same class reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/widget/AdendaGlowpad", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark where this binding ends and managed subclasses
		/// begin; every wrapper below compares GetType() against ThresholdType to pick its dispatch
		/// path.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AdendaGlowpad); }
		}

		/// <summary>
		/// The delegate and method ID both start empty, are filled on first use and are then shared
		/// by every instance.
		/// </summary>
		static Delegate cb_getDisableBackgroundAutofill;
		static IntPtr id_getDisableBackgroundAutofill;
#pragma warning disable 0169
		/// <summary>
		/// The third argument of the Register attribute on DisableBackgroundAutofill names this
		/// method as a string, so renaming it breaks the link. It builds the delegate once, and the
		/// static field keeps it reachable for as long as Java may call through it.
		/// </summary>
		static Delegate GetGetDisableBackgroundAutofillHandler ()
		{
			if (cb_getDisableBackgroundAutofill == null)
				cb_getDisableBackgroundAutofill = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDisableBackgroundAutofill);
			return cb_getDisableBackgroundAutofill;
		}

		/// <summary>
		/// Java calls this entry point for getDisableBackgroundAutofill. It finds the managed peer
		/// for native__this without taking ownership of that reference (DoNotTransfer), because the
		/// reference belongs to the calling frame. It then reads the virtual property, so a managed
		/// override runs.
		/// </summary>
		static bool n_GetDisableBackgroundAutofill (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.AdendaGlowpad __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaGlowpad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DisableBackgroundAutofill;
		}
#pragma warning restore 0169

		/// <summary>
		/// The descriptor "()Z" means no arguments and a boolean result, which is why
		/// CallBooleanMethod is used below.
		/// </summary>
		public virtual unsafe bool DisableBackgroundAutofill {
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaGlowpad']/method[@name='getDisableBackgroundAutofill' and count(parameter)=0]"
			[Register ("getDisableBackgroundAutofill", "()Z", "GetGetDisableBackgroundAutofillHandler")]
			get {
				// A zero IntPtr means the ID has not been looked up yet; it is resolved once
				// against class_ref and reused afterwards.
				if (id_getDisableBackgroundAutofill == IntPtr.Zero)
					id_getDisableBackgroundAutofill = JNIEnv.GetMethodID (class_ref, "getDisableBackgroundAutofill", "()Z");
				try {

					// When the object is exactly this type, a plain virtual call lets Java choose
					// the method. For a managed subclass, Java's virtual dispatch would land back
					// in the subclass override, which may call base and loop here without end. So
					// the call is made non-virtually against ThresholdClass to reach the Java
					// implementation directly. That branch looks the method ID up again on every
					// call instead of using the cache.
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (Handle, id_getDisableBackgroundAutofill);
					else
						return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDisableBackgroundAutofill", "()Z"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Uses the same lazy delegate and method-ID pair as above, here for
		/// getMaintainAspectRatio.
		/// </summary>
		static Delegate cb_getMaintainAspectRatio;
		static IntPtr id_getMaintainAspectRatio;
#pragma warning disable 0169
		static Delegate GetGetMaintainAspectRatioHandler ()
		{
			if (cb_getMaintainAspectRatio == null)
				cb_getMaintainAspectRatio = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetMaintainAspectRatio);
			return cb_getMaintainAspectRatio;
		}

		/// <summary>
		/// Java calls this when it invokes getMaintainAspectRatio; it resolves the managed peer
		/// without taking the reference and returns the virtual property.
		/// </summary>
		static bool n_GetMaintainAspectRatio (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.AdendaGlowpad __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaGlowpad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MaintainAspectRatio;
		}
#pragma warning restore 0169

		/// <summary>
		/// Follows the same dispatch rules as DisableBackgroundAutofill and returns the boolean
		/// from the Java getter.
		/// </summary>
		public virtual unsafe bool MaintainAspectRatio {
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaGlowpad']/method[@name='getMaintainAspectRatio' and count(parameter)=0]"
			[Register ("getMaintainAspectRatio", "()Z", "GetGetMaintainAspectRatioHandler")]
			get {
				if (id_getMaintainAspectRatio == IntPtr.Zero)
					id_getMaintainAspectRatio = JNIEnv.GetMethodID (class_ref, "getMaintainAspectRatio", "()Z");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (Handle, id_getMaintainAspectRatio);
					else
						return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMaintainAspectRatio", "()Z"));
				} finally {
				}
			}
		}

		static Delegate cb_onClick;
		static IntPtr id_onClick;
#pragma warning disable 0169
		static Delegate GetOnClickHandler ()
		{
			if (cb_onClick == null)
				cb_onClick = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnClick);
			return cb_onClick;
		}

		/// <summary>
		/// Bridges Java's onClick call to the virtual OnClick, so a managed override receives it.
		/// </summary>
		static void n_OnClick (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.AdendaGlowpad __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaGlowpad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnClick ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaGlowpad']/method[@name='onClick' and count(parameter)=0]"
		[Register ("onClick", "()V", "GetOnClickHandler")]
		public virtual unsafe void OnClick ()
		{
			// The "()V" descriptor takes no arguments and returns nothing, so the calls below pass
			// no JValue array.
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

		static Delegate cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_;
		static IntPtr id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_;
#pragma warning disable 0169
		static Delegate GetOnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_Handler ()
		{
			if (cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ == null)
				cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_);
			return cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_;
		}

		/// <summary>
		/// Wraps both the receiver and the status argument as managed objects without taking
		/// ownership of either JNI reference, then calls the virtual method.
		/// </summary>
		static void n_OnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Sdk.Adenda.Widget.AdendaGlowpad __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaGlowpad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaUnlockWidgetCTA_STATUS> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnCtaEnabledChanged (p0);
		}

		/// <summary>
		/// The descriptor string must name the nested Java type with '$' exactly as written here,
		/// or GetMethodID will not find the method.
		/// </summary>
		[Register ("onCtaEnabledChanged", "(Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;)V", "GetOnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_Handler")]
		public virtual unsafe void OnCtaEnabledChanged (global::Sdk.Adenda.Widget.AdendaUnlockWidgetCTA_STATUS p0)
		{
			if (id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ == IntPtr.Zero)
				id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ = JNIEnv.GetMethodID (class_ref, "onCtaEnabledChanged", "(Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;)V");
			try {
				// One stack slot holds the single argument; the stackalloc memory lives only until
				// the method returns, which is long enough because the JNI call completes before
				// then.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onCtaEnabledChanged", "(Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;)V"), __args);
			} finally {
			}
		}

#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaGlowpad']/method[@name='onFinishFinalAnimation' and count(parameter)=0]"
		[Register ("onFinishFinalAnimation", "()V", "GetOnFinishFinalAnimationHandler")]
		public virtual unsafe void OnFinishFinalAnimation ()
		{
			// id_onFinishFinalAnimation is declared further down; its position in the file does
			// not affect use in C#.
			if (id_onFinishFinalAnimation == IntPtr.Zero)
				id_onFinishFinalAnimation = JNIEnv.GetMethodID (class_ref, "onFinishFinalAnimation", "()V");
			try {

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_onFinishFinalAnimation);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onFinishFinalAnimation", "()V"));
			} finally {
			}
		}

		static Delegate cb_onFinishFinalAnimation;
		static IntPtr id_onFinishFinalAnimation;
#pragma warning disable 0169
		static Delegate GetOnFinishFinalAnimationHandler ()
		{
			if (cb_onFinishFinalAnimation == null)
				cb_onFinishFinalAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnFinishFinalAnimation);
			return cb_onFinishFinalAnimation;
		}

		/// <summary>
		/// Bridges Java's onFinishFinalAnimation call to the virtual managed method.
		/// </summary>
		static void n_OnFinishFinalAnimation (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.AdendaGlowpad __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaGlowpad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnFinishFinalAnimation ();
		}
#pragma warning restore 0169

		static Delegate cb_onGrabbed_Landroid_view_View_I;
		static IntPtr id_onGrabbed_Landroid_view_View_I;
#pragma warning disable 0169
		static Delegate GetOnGrabbed_Landroid_view_View_IHandler ()
		{
			if (cb_onGrabbed_Landroid_view_View_I == null)
				cb_onGrabbed_Landroid_view_View_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnGrabbed_Landroid_view_View_I);
			return cb_onGrabbed_Landroid_view_View_I;
		}

		/// <summary>
		/// p1 arrives as a Java int and needs no conversion; only the View reference is wrapped,
		/// again without taking ownership.
		/// </summary>
		static void n_OnGrabbed_Landroid_view_View_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Sdk.Adenda.Widget.AdendaGlowpad __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaGlowpad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnGrabbed (p0, p1);
		}

		/// <summary>
		/// The descriptor "(Landroid/view/View;I)V" means a View and an int with no result, and its
		/// order fixes the order of the JValue slots below.
		/// </summary>
		[Register ("onGrabbed", "(Landroid/view/View;I)V", "GetOnGrabbed_Landroid_view_View_IHandler")]
		public virtual unsafe void OnGrabbed (global::Android.Views.View p0, int p1)
		{
			if (id_onGrabbed_Landroid_view_View_I == IntPtr.Zero)
				id_onGrabbed_Landroid_view_View_I = JNIEnv.GetMethodID (class_ref, "onGrabbed", "(Landroid/view/View;I)V");
			try {
				// Slot 0 carries the View as an object reference and slot 1 carries p1 as a Java
				// int; swapping them would no longer match the descriptor.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onGrabbed_Landroid_view_View_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onGrabbed", "(Landroid/view/View;I)V"), __args);
			} finally {
			}
		}

#pragma warning restore 0169

		static Delegate cb_onGrabbedStateChange_Landroid_view_View_I;
		static IntPtr id_onGrabbedStateChange_Landroid_view_View_I;
#pragma warning disable 0169
		static Delegate GetOnGrabbedStateChange_Landroid_view_View_IHandler ()
		{
			if (cb_onGrabbedStateChange_Landroid_view_View_I == null)
				cb_onGrabbedStateChange_Landroid_view_View_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnGrabbedStateChange_Landroid_view_View_I);
			return cb_onGrabbedStateChange_Landroid_view_View_I;
		}

		/// <summary>
		/// Has the same shape as the onGrabbed bridge: it wraps the View without ownership, passes
		/// the int unchanged and calls the virtual method.
		/// </summary>
		static void n_OnGrabbedStateChange_Landroid_view_View_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Sdk.Adenda.Widget.AdendaGlowpad __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaGlowpad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnGrabbedStateChange (p0, p1);
		}

		/// <summary>
		/// Marshals the arguments and dispatches exactly as OnGrabbed does, with the same
		/// descriptor and the same argument order.
		/// </summary>
		[Register ("onGrabbedStateChange", "(Landroid/view/View;I)V", "GetOnGrabbedStateChange_Landroid_view_View_IHandler")]
		public virtual unsafe void OnGrabbedStateChange (global::Android.Views.View p0, int p1)
		{
			if (id_onGrabbedStateChange_Landroid_view_View_I == IntPtr.Zero)
				id_onGrabbedStateChange_Landroid_view_View_I = JNIEnv.GetMethodID (class_ref, "onGrabbedStateChange", "(Landroid/view/View;I)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onGrabbedStateChange_Landroid_view_View_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onGrabbedStateChange", "(Landroid/view/View;I)V"), __args);
			} finally {
			}
		}

#pragma warning restore 0169

		static Delegate cb_onNewImpression;
		static IntPtr id_onNewImpression;
#pragma warning disable 0169
		static Delegate GetOnNewImpressionHandler ()
		{
			if (cb_onNewImpression == null)
				cb_onNewImpression = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnNewImpression);
			return cb_onNewImpression;
		}

		/// <summary>
		/// Bridges Java's onNewImpression call to the virtual managed method.
		/// </summary>
		static void n_OnNewImpression (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.AdendaGlowpad __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaGlowpad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnNewImpression ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaGlowpad']/method[@name='onNewImpression' and count(parameter)=0]"
		[Register ("onNewImpression", "()V", "GetOnNewImpressionHandler")]
		public virtual unsafe void OnNewImpression ()
		{
			// Has no arguments, so dispatch needs only the handle and the method ID.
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

		static Delegate cb_onReleased_Landroid_view_View_I;
		static IntPtr id_onReleased_Landroid_view_View_I;
#pragma warning disable 0169
		static Delegate GetOnReleased_Landroid_view_View_IHandler ()
		{
			if (cb_onReleased_Landroid_view_View_I == null)
				cb_onReleased_Landroid_view_View_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnReleased_Landroid_view_View_I);
			return cb_onReleased_Landroid_view_View_I;
		}

		/// <summary>
		/// Resolves the View and forwards the int unchanged to the virtual OnReleased.
		/// </summary>
		static void n_OnReleased_Landroid_view_View_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Sdk.Adenda.Widget.AdendaGlowpad __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaGlowpad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnReleased (p0, p1);
		}

		/// <summary>
		/// Packs the View and the int into two slots in descriptor order before dispatching.
		/// </summary>
		[Register ("onReleased", "(Landroid/view/View;I)V", "GetOnReleased_Landroid_view_View_IHandler")]
		public virtual unsafe void OnReleased (global::Android.Views.View p0, int p1)
		{
			if (id_onReleased_Landroid_view_View_I == IntPtr.Zero)
				id_onReleased_Landroid_view_View_I = JNIEnv.GetMethodID (class_ref, "onReleased", "(Landroid/view/View;I)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onReleased_Landroid_view_View_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onReleased", "(Landroid/view/View;I)V"), __args);
			} finally {
			}
		}

#pragma warning restore 0169

		static Delegate cb_onTrigger_Landroid_view_View_I;
		static IntPtr id_onTrigger_Landroid_view_View_I;
#pragma warning disable 0169
		static Delegate GetOnTrigger_Landroid_view_View_IHandler ()
		{
			if (cb_onTrigger_Landroid_view_View_I == null)
				cb_onTrigger_Landroid_view_View_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnTrigger_Landroid_view_View_I);
			return cb_onTrigger_Landroid_view_View_I;
		}

		/// <summary>
		/// Java reaches OnTrigger through this bridge; p0 and p1 pass through unchanged apart from
		/// wrapping the View.
		/// </summary>
		static void n_OnTrigger_Landroid_view_View_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Sdk.Adenda.Widget.AdendaGlowpad __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaGlowpad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnTrigger (p0, p1);
		}

		/// <summary>
		/// Uses the same two-slot marshalling and the same virtual or non-virtual choice as the
		/// other View-and-int methods.
		/// </summary>
		[Register ("onTrigger", "(Landroid/view/View;I)V", "GetOnTrigger_Landroid_view_View_IHandler")]
		public virtual unsafe void OnTrigger (global::Android.Views.View p0, int p1)
		{
			if (id_onTrigger_Landroid_view_View_I == IntPtr.Zero)
				id_onTrigger_Landroid_view_View_I = JNIEnv.GetMethodID (class_ref, "onTrigger", "(Landroid/view/View;I)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onTrigger_Landroid_view_View_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onTrigger", "(Landroid/view/View;I)V"), __args);
			} finally {
			}
		}

#pragma warning restore 0169

		static Delegate cb_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_;
		static IntPtr id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_;
#pragma warning disable 0169
		static Delegate GetSetAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_Handler ()
		{
			if (cb_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ == null)
				cb_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_);
			return cb_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_;
		}

		/// <summary>
		/// The argument is resolved as the interface type, so the returned object must implement
		/// IAdendaUnlockInterface.
		/// </summary>
		static void n_SetAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Sdk.Adenda.Widget.AdendaGlowpad __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaGlowpad> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.IAdendaUnlockInterface> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetAdendaUnlockInterface (p0);
		}

		/// <summary>
		/// Passes a single object argument; the descriptor names the Java interface type that the
		/// managed interface maps to.
		/// </summary>
		[Register ("setAdendaUnlockInterface", "(Lsdk/adenda/widget/AdendaUnlockInterface;)V", "GetSetAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_Handler")]
		public virtual unsafe void SetAdendaUnlockInterface (global::Sdk.Adenda.Widget.IAdendaUnlockInterface p0)
		{
			if (id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ == IntPtr.Zero)
				id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_ = JNIEnv.GetMethodID (class_ref, "setAdendaUnlockInterface", "(Lsdk/adenda/widget/AdendaUnlockInterface;)V");
			try {
				// The single slot holds the interface object's JNI reference for the Java setter.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAdendaUnlockInterface", "(Lsdk/adenda/widget/AdendaUnlockInterface;)V"), __args);
			} finally {
			}
		}

#pragma warning restore 0169
	}
}
