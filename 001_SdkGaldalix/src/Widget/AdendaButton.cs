/*
 * Binds a Java button class that also implements View.IOnClickListener. Managed code can read its
 * opt-in state, set its callback, pass clicks to it and start or stop its lock screen, and Java
 * can call managed overrides of those same members. Every Java member is reached through an ID
 * that is looked up on first use and cached in a static field shared by all instances. Managed
 * members call into Java, virtually for exact AdendaButton instances and nonvirtually for managed
 * subclasses. The static n_ methods are the entry points Java calls: each wraps the raw handles
 * and calls the virtual member.
 */
using System;

using Android.Runtime;

using Java.Interop;
using Android.Util;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Sdk.Adenda.Widget
{
	[Register ("sdk/adenda/widget/AdendaButton", DoNotGenerateAcw=true)]
	public partial class AdendaButton : Android.Widget.Button, Android.Views.View.IOnClickListener
	{
		/// <summary>
		/// Cached ID for the callback field. It is looked up only the first time the Callback
		/// property is used.
		/// </summary>
		static IntPtr callback_jfieldId;
		/// <summary>
		/// Cached Java class handle, filled by class_ref on its first call and reused afterwards.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor_Landroid_content_Context_;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
		/// <summary>
		/// Each cb_ delegate below pairs with an id_ method ID. The delegate is what Java calls
		/// into, and the ID is what managed code calls out with. Both stay null or zero until first
		/// use.
		/// </summary>
		static Delegate cb_isOptedIn;
		static IntPtr id_isOptedIn;
		static Delegate cb_onClick_Landroid_view_View_;
		static IntPtr id_onClick_Landroid_view_View_;
		static Delegate cb_onVisibilityChanged_Landroid_view_View_I;
		static IntPtr id_onVisibilityChanged_Landroid_view_View_I;
		static Delegate cb_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_;
		static IntPtr id_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_;
		static Delegate cb_startLockscreen;
		static IntPtr id_startLockscreen;
		static Delegate cb_stopLockscreen;
		static IntPtr id_stopLockscreen;

		/// <summary>
		/// Wraps an existing Java button. transfer says whether this wrapper takes over the
		/// handle's reference.
		/// </summary>
		protected AdendaButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Accesses the Java field directly, without going through the Java setter.
		/// </summary>
		[Register ("a")]
		protected IAdendaButtonCallback Callback {
			// The local reference from GetObjectField is handed to the wrapper with
			// TransferLocalRef, so no explicit DeleteLocalRef is needed on this path.
			get {
				if (callback_jfieldId == IntPtr.Zero)
					callback_jfieldId = JNIEnv.GetFieldID (class_ref, "a", "Lsdk/adenda/widget/AdendaButtonCallback;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, callback_jfieldId);
				return Java.Lang.Object.GetObject<IAdendaButtonCallback> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (callback_jfieldId == IntPtr.Zero)
					callback_jfieldId = JNIEnv.GetFieldID (class_ref, "a", "Lsdk/adenda/widget/AdendaButtonCallback;");
				// The local reference is released in finally, even if SetField throws. The Java
				// field holds its own reference.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, callback_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Returns the cached class handle. Only the first call actually searches for the Java
		/// class.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/widget/AdendaButton", ref java_class_handle);
			}
		}

		/// <summary>
		/// Every call-out below compares GetType() with ThresholdType to choose between a virtual
		/// and a nonvirtual Java call.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (AdendaButton); }
		}

		/// <summary>
		/// The Register attribute on IsOptedIn names this method. The binding runtime calls it to
		/// get the delegate that Java's isOptedIn is routed to, and the delegate is created only
		/// once.
		/// </summary>
		static Delegate GetIsOptedInHandler ()
		{
			if (cb_isOptedIn == null)
				cb_isOptedIn = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsOptedIn);
			return cb_isOptedIn;
		}

		/// <summary>
		/// Java's entry into IsOptedIn. It finds the wrapper for the Java instance without owning
		/// its reference, then returns the property, which may come from a managed override.
		/// </summary>
		static bool n_IsOptedIn (IntPtr jnienv, IntPtr native__this)
		{
			AdendaButton __this = Java.Lang.Object.GetObject<AdendaButton> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsOptedIn;
		}

		/// <summary>
		/// Every read calls Java's isOptedIn. Nothing is cached on the managed side, so two reads
		/// can differ if the Java state changes in between.
		/// </summary>
		public virtual bool IsOptedIn {
			[Register ("isOptedIn", "()Z", "GetIsOptedInHandler")]
			get {
				if (id_isOptedIn == IntPtr.Zero)
					id_isOptedIn = JNIEnv.GetMethodID (class_ref, "isOptedIn", "()Z");
				try {
					// A nonvirtual call for subclasses stops a managed override of IsOptedIn from
					// being re-entered through Java dispatch when it calls base.
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (Handle, id_isOptedIn);
					else
						return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isOptedIn", "()Z"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Builds the onClick entry delegate once and returns the same delegate on later calls.
		/// </summary>
		static Delegate GetOnClick_Landroid_view_View_Handler ()
		{
			if (cb_onClick_Landroid_view_View_ == null)
				cb_onClick_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnClick_Landroid_view_View_);
			return cb_onClick_Landroid_view_View_;
		}

		/// <summary>
		/// Java's entry into OnClick. The clicked view is wrapped without taking its reference,
		/// because Java still owns it.
		/// </summary>
		static void n_OnClick_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			AdendaButton __this = Java.Lang.Object.GetObject<AdendaButton> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Views.View p0 = Java.Lang.Object.GetObject<Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnClick (p0);
		}

		/// <summary>
		/// Forwards the click to Java's onClick. On the subclass path the method ID is looked up
		/// again on each call instead of being read from id_onClick_Landroid_view_View_.
		/// </summary>
		[Register ("onClick", "(Landroid/view/View;)V", "GetOnClick_Landroid_view_View_Handler")]
		public virtual unsafe void OnClick (global::Android.Views.View p0)
		{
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

		static Delegate GetOnVisibilityChanged_Landroid_view_View_IHandler ()
		{
			if (cb_onVisibilityChanged_Landroid_view_View_I == null)
				cb_onVisibilityChanged_Landroid_view_View_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnVisibilityChanged_Landroid_view_View_I);
			return cb_onVisibilityChanged_Landroid_view_View_I;
		}

		/// <summary>
		/// Java's entry for onVisibilityChanged. It wraps the changed view and hands the visibility
		/// code on to the managed OnVisibilityChanged.
		/// </summary>
		static void n_OnVisibilityChanged_Landroid_view_View_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1)
		{
			AdendaButton __this = Java.Lang.Object.GetObject<AdendaButton> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Views.View p0 = Java.Lang.Object.GetObject<Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The int from Java is cast without any check, so a value that no ViewStates member
			// matches passes through unchanged.
			Android.Views.ViewStates p1 = (Android.Views.ViewStates) native_p1;
			__this.OnVisibilityChanged (p0, p1);
		}

		static Delegate GetSetAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_Handler ()
		{
			if (cb_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_ == null)
				cb_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_);
			return cb_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_;
		}

		static void n_SetAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Java keeps ownership of both references, so DoNotTransfer is used for each.
			AdendaButton __this = Java.Lang.Object.GetObject<AdendaButton> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			IAdendaButtonCallback p0 = Java.Lang.Object.GetObject<IAdendaButtonCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetAdendaCallback (p0);
		}

		/// <summary>
		/// Calls Java's setAdendaCallback. The Callback property's setter, by contrast, writes
		/// field a directly and skips whatever this Java method does.
		/// </summary>
		[Register ("setAdendaCallback", "(Lsdk/adenda/widget/AdendaButtonCallback;)V", "GetSetAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_Handler")]
		public virtual unsafe void SetAdendaCallback (global::Sdk.Adenda.Widget.IAdendaButtonCallback p0)
		{
			if (id_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_ == IntPtr.Zero)
				id_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_ = JNIEnv.GetMethodID (class_ref, "setAdendaCallback", "(Lsdk/adenda/widget/AdendaButtonCallback;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setAdendaCallback_Lsdk_adenda_widget_AdendaButtonCallback_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAdendaCallback", "(Lsdk/adenda/widget/AdendaButtonCallback;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Builds the startLockscreen entry delegate on first request and returns it unchanged
		/// afterwards.
		/// </summary>
		static Delegate GetStartLockscreenHandler ()
		{
			if (cb_startLockscreen == null)
				cb_startLockscreen = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_StartLockscreen);
			return cb_startLockscreen;
		}

		static bool n_StartLockscreen (IntPtr jnienv, IntPtr native__this)
		{
			AdendaButton __this = Java.Lang.Object.GetObject<AdendaButton> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The bool result goes back to Java as the return value of startLockscreen.
			return __this.StartLockscreen ();
		}

		/// <summary>
		/// Calls Java's startLockscreen and returns its boolean unchanged to the managed caller.
		/// </summary>
		[Register ("startLockscreen", "()Z", "GetStartLockscreenHandler")]
		public virtual bool StartLockscreen ()
		{
			if (id_startLockscreen == IntPtr.Zero)
				id_startLockscreen = JNIEnv.GetMethodID (class_ref, "startLockscreen", "()Z");
			try {
				// An exact-type instance dispatches normally. A subclass uses a nonvirtual call to
				// the Java implementation so that base.StartLockscreen() does not recurse.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_startLockscreen);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "startLockscreen", "()Z"));
			} finally {
			}
		}

		static Delegate GetStopLockscreenHandler ()
		{
			if (cb_stopLockscreen == null)
				cb_stopLockscreen = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopLockscreen);
			return cb_stopLockscreen;
		}

		/// <summary>
		/// Java's entry into StopLockscreen, so that a managed override of StopLockscreen runs when
		/// Java calls stopLockscreen.
		/// </summary>
		static void n_StopLockscreen (IntPtr jnienv, IntPtr native__this)
		{
			AdendaButton __this = Java.Lang.Object.GetObject<AdendaButton> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopLockscreen ();
		}

		[Register ("stopLockscreen", "()V", "GetStopLockscreenHandler")]
		public virtual void StopLockscreen ()
		{
			if (id_stopLockscreen == IntPtr.Zero)
				id_stopLockscreen = JNIEnv.GetMethodID (class_ref, "stopLockscreen", "()V");
			try {
				// Same dispatch rule as StartLockscreen. A managed override that calls base
				// reaches the Java stopLockscreen.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_stopLockscreen);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "stopLockscreen", "()V"));
			} finally {
			}
		}
	}
}
