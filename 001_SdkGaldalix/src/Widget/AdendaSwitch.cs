/*
 * Wraps the Java class sdk/adenda/widget/AdendaSwitch, an Android Switch that is also a View click
 * listener. It exposes the switch's opt-in state, click and visibility callbacks, button callback
 * setter, and lockscreen start and stop calls. A managed-to-Java call resolves a method ID once
 * per member and caches it in a static field. It then picks virtual or nonvirtual dispatch by
 * comparing the runtime type with ThresholdType. A Java-to-managed call goes through a static
 * handler that builds its delegate once, wraps the incoming references and forwards to the same
 * virtual members, so managed overrides see the call.
 */
using System;
using Android.Runtime;

namespace Sdk.Adenda.Widget {
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaSwitch']"
	[global::Android.Runtime.Register ("sdk/adenda/widget/AdendaSwitch", DoNotGenerateAcw=true)]
	public partial class AdendaSwitch : global::Android.Widget.Switch, global::Android.Views.View.IOnClickListener {
		/// <summary>
		/// Caches the global reference to sdk/adenda/widget/AdendaSwitch. class_ref fills it on
		/// first access, and all instances share it.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Passes java_class_handle by ref so FindClass fills it only once; every method ID lookup
		/// in this class resolves against the reference it returns.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/widget/AdendaSwitch", ref java_class_handle);
			}
		}

		/// <summary>
		/// Wraps an existing Java AdendaSwitch when a reference of this type has to appear in
		/// managed code; transfer says who owns the reference.
		/// </summary>
		protected AdendaSwitch (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		static IntPtr id_ctor_Landroid_content_Context_;

		/// <summary>
		/// Used on the nonvirtual path, so a managed subclass's calls run the AdendaSwitch Java
		/// code and not the subclass override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every member, and only an exact match takes the virtual JNI
		/// call.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (AdendaSwitch); }
		}

		static Delegate cb_isOptedIn;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on IsOptedIn; the delegate is created on the first
		/// request and reused after that.
		/// </summary>
		static Delegate GetIsOptedInHandler ()
		{
			if (cb_isOptedIn == null)
				cb_isOptedIn = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsOptedIn);
			return cb_isOptedIn;
		}

		static bool n_IsOptedIn (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.AdendaSwitch __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaSwitch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwarding through the virtual property lets a managed override decide the opt-in
			// value that Java sees.
			return __this.IsOptedIn;
		}
#pragma warning restore 0169

		static IntPtr id_isOptedIn;
		public virtual unsafe bool IsOptedIn {
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaSwitch']/method[@name='isOptedIn' and count(parameter)=0]"
			[Register ("isOptedIn", "()Z", "GetIsOptedInHandler")]
			get {
				// Resolved once against class_ref; ()Z is the JNI signature for no arguments and a
				// boolean result.
				if (id_isOptedIn == IntPtr.Zero)
					id_isOptedIn = JNIEnv.GetMethodID (class_ref, "isOptedIn", "()Z");
				try {

					// A managed subclass takes the else branch, so the call reaches Java's
					// isOptedIn without bouncing back into its own override; that branch looks up
					// its method ID on every call.
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod  (Handle, id_isOptedIn);
					else
						return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isOptedIn", "()Z"));
				} finally {
				}
			}
		}

		static Delegate cb_onClick_Landroid_view_View_;
#pragma warning disable 0169
		static Delegate GetOnClick_Landroid_view_View_Handler ()
		{
			if (cb_onClick_Landroid_view_View_ == null)
				cb_onClick_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnClick_Landroid_view_View_);
			return cb_onClick_Landroid_view_View_;
		}

		static void n_OnClick_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Sdk.Adenda.Widget.AdendaSwitch __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaSwitch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The clicked view arrives as a JNI reference and is wrapped without taking ownership,
			// then passed to OnClick unchanged.
			global::Android.Views.View p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnClick (p0);
		}
#pragma warning restore 0169

		static IntPtr id_onClick_Landroid_view_View_;
		[Register ("onClick", "(Landroid/view/View;)V", "GetOnClick_Landroid_view_View_Handler")]
		public virtual unsafe void OnClick (global::Android.Views.View p0)
		{
			// Implements View.IOnClickListener.OnClick by forwarding to Java's onClick(View); the
			// view goes as one stack-allocated JValue that holds its Java handle.
			if (id_onClick_Landroid_view_View_ == IntPtr.Zero)
				id_onClick_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "onClick", "(Landroid/view/View;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onClick_Landroid_view_View_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onClick", "(Landroid/view/View;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to onVisibilityChanged(View, int); the handler forwards
		/// to OnVisibilityChanged.
		/// </summary>
		static Delegate cb_onVisibilityChanged_Landroid_view_View_I;
#pragma warning disable 0169
		static Delegate GetOnVisibilityChanged_Landroid_view_View_IHandler ()
		{
			if (cb_onVisibilityChanged_Landroid_view_View_I == null)
				cb_onVisibilityChanged_Landroid_view_View_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnVisibilityChanged_Landroid_view_View_I);
			return cb_onVisibilityChanged_Landroid_view_View_I;
		}

		static void n_OnVisibilityChanged_Landroid_view_View_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1)
		{
			global::Sdk.Adenda.Widget.AdendaSwitch __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaSwitch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The int visibility is cast straight to ViewStates with no range check, which relies
			// on ViewStates using the same numbers as the Java View visibility constants.
			global::Android.Views.ViewStates p1 = (global::Android.Views.ViewStates) native_p1;
			__this.OnVisibilityChanged (p0, p1);
		}
#pragma warning restore 0169

		static IntPtr id_onVisibilityChanged_Landroid_view_View_I;

		static Delegate cb_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_;
#pragma warning disable 0169
		static Delegate GetSetAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_Handler ()
		{
			if (cb_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_ == null)
				cb_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_);
			return cb_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_;
		}

		static void n_SetAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Sdk.Adenda.Widget.AdendaSwitch __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaSwitch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The callback arrives as a Java reference and is wrapped as IAdendaButtonCallback,
			// leaving ownership with the caller.
			global::Sdk.Adenda.Widget.IAdendaButtonCallback p0 = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.IAdendaButtonCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetAdendaCallback (p0);
		}
#pragma warning restore 0169

		static IntPtr id_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_;
		[Register ("setAdendaCallback", "(Lsdk/adenda/widget/AdendaButtonCallback;)V", "GetSetAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_Handler")]
		public virtual unsafe void SetAdendaCallback (global::Sdk.Adenda.Widget.IAdendaButtonCallback p0)
		{
			if (id_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_ == IntPtr.Zero)
				id_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_ = JNIEnv.GetMethodID (class_ref, "setAdendaCallback", "(Lsdk/adenda/widget/AdendaButtonCallback;)V");
			try {
				// One stack-allocated JValue carries the callback's Java handle to
				// setAdendaCallback for the length of the call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAdendaCallback", "(Lsdk/adenda/widget/AdendaButtonCallback;)V"), __args);
			} finally {
			}
		}

		static Delegate cb_startLockscreen;
#pragma warning disable 0169
		static Delegate GetStartLockscreenHandler ()
		{
			if (cb_startLockscreen == null)
				cb_startLockscreen = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_StartLockscreen);
			return cb_startLockscreen;
		}

		static bool n_StartLockscreen (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.AdendaSwitch __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaSwitch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Hands the managed StartLockscreen result back to Java as the boolean return of the
			// ()Z method.
			return __this.StartLockscreen ();
		}
#pragma warning restore 0169

		static IntPtr id_startLockscreen;
		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaSwitch']/method[@name='startLockscreen' and count(parameter)=0]"
		[Register ("startLockscreen", "()Z", "GetStartLockscreenHandler")]
		public virtual unsafe bool StartLockscreen ()
		{
			// Resolves startLockscreen once; the boolean is returned as Java gives it, and this
			// code attaches no meaning to true or false.
			if (id_startLockscreen == IntPtr.Zero)
				id_startLockscreen = JNIEnv.GetMethodID (class_ref, "startLockscreen", "()Z");
			try {

				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_startLockscreen);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "startLockscreen", "()Z"));
			} finally {
			}
		}

		static Delegate cb_stopLockscreen;
#pragma warning disable 0169
		static Delegate GetStopLockscreenHandler ()
		{
			if (cb_stopLockscreen == null)
				cb_stopLockscreen = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopLockscreen);
			return cb_stopLockscreen;
		}

		static void n_StopLockscreen (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.AdendaSwitch __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaSwitch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual StopLockscreen so an override runs; unlike
			// StartLockscreen, stopLockscreen returns nothing.
			__this.StopLockscreen ();
		}
#pragma warning restore 0169

		static IntPtr id_stopLockscreen;
		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaSwitch']/method[@name='stopLockscreen' and count(parameter)=0]"
		[Register ("stopLockscreen", "()V", "GetStopLockscreenHandler")]
		public virtual unsafe void StopLockscreen ()
		{
			if (id_stopLockscreen == IntPtr.Zero)
				id_stopLockscreen = JNIEnv.GetMethodID (class_ref, "stopLockscreen", "()V");
			try {

				// Same split as the other members: an exact AdendaSwitch calls virtually through
				// the cached ID, and a subclass calls this Java class's stopLockscreen
				// nonvirtually.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_stopLockscreen);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "stopLockscreen", "()V"));
			} finally {
			}
		}
	}
}
