/*
 * Exposes a Java dialog class to managed code through JNI. Its two Java fields are read and
 * written directly, and its two Java methods, setLayout and setListener, can be called from
 * managed code and can also call back into managed overrides. Field, method and class IDs are
 * looked up on first use and kept in static fields that every instance shares. Each static n_
 * method is the entry Java calls: it turns raw handles back into wrapper objects and then calls
 * the matching virtual method.
 */
using System;

using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.App;

using Java.Interop;

namespace Sdk.Adenda.Widget
{
	[Register ("sdk/adenda/widget/AdendaAlertDialog", DoNotGenerateAcw=true)]
	public partial class AdendaAlertDialog : Android.App.AlertDialog
	{
		/// <summary>
		/// Field IDs are looked up lazily, on first use, and shared by all instances.
		/// </summary>
		static IntPtr listener_jfieldId;
		static IntPtr layout_jfieldId;
		/// <summary>
		/// Cached handle of the Java class. class_ref fills it on its first use and reuses it
		/// afterwards.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor_Landroid_content_Context_;
		/// <summary>
		/// Entry delegate that Java's setLayout is routed to. GetSetLayout_IHandler builds it once
		/// and returns the same delegate on later calls.
		/// </summary>
		static Delegate cb_setLayout_I;
		/// <summary>
		/// Method ID of setLayout, used for exact-type calls. Zero means it has not been looked up
		/// yet.
		/// </summary>
		static IntPtr id_setLayout_I;
		static Delegate cb_setListener_Lsdk_adenda_widget_AlertDialogFragmentListener_;
		static IntPtr id_setListener_Lsdk_adenda_widget_AlertDialogFragmentListener_;

		/// <summary>
		/// Wraps an existing Java object. transfer tells whether the wrapper takes over the
		/// reference it is given or leaves it with the caller.
		/// </summary>
		protected AdendaAlertDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Reads and writes the Java field directly, without going through any Java setter.
		/// </summary>
		[Register ("a")]
		protected IAlertDialogFragmentListener Listener {
			get {
				if (listener_jfieldId == IntPtr.Zero)
					listener_jfieldId = JNIEnv.GetFieldID (class_ref, "a", "Lsdk/adenda/widget/AlertDialogFragmentListener;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, listener_jfieldId);
				// TransferLocalRef frees the local reference made by GetObjectField once it is
				// wrapped.
				return Java.Lang.Object.GetObject<IAlertDialogFragmentListener> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (listener_jfieldId == IntPtr.Zero)
					listener_jfieldId = JNIEnv.GetFieldID (class_ref, "a", "Lsdk/adenda/widget/AlertDialogFragmentListener;");
				// ToLocalJniHandle makes a new local reference, so it must be deleted after the
				// field is set. The Java field keeps its own reference.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, listener_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reads and writes the Java int field b directly. As with Listener, no Java method runs,
		/// so a value stored here does not pass through setLayout.
		/// </summary>
		[Register ("b")]
		protected int LayoutResource {
			get {
				if (layout_jfieldId == IntPtr.Zero)
					layout_jfieldId = JNIEnv.GetFieldID (class_ref, "b", "I");
				return JNIEnv.GetIntField (Handle, layout_jfieldId);
			}
			set {
				if (layout_jfieldId == IntPtr.Zero)
					layout_jfieldId = JNIEnv.GetFieldID (class_ref, "b", "I");
				try {
					// Writes the raw int. No check is made that the value names an existing layout
					// resource.
					JNIEnv.SetField (Handle, layout_jfieldId, value);
				} finally {
				}
			}
		}

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/widget/AdendaAlertDialog", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark where the Java class ends. The Set methods compare
		/// GetType() with ThresholdType to choose how to call Java.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (AdendaAlertDialog); }
		}

		static Delegate GetSetLayout_IHandler ()
		{
			if (cb_setLayout_I == null)
				cb_setLayout_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetLayout_I);
			return cb_setLayout_I;
		}

		/// <summary>
		/// Java's entry into the managed SetLayout. It finds the wrapper for the Java instance
		/// without owning its reference, then calls the virtual method so that a managed override
		/// runs.
		/// </summary>
		static void n_SetLayout_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			AdendaAlertDialog __this = Java.Lang.Object.GetObject<AdendaAlertDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetLayout (p0);
		}

		/// <summary>
		/// Packs the int into a one-slot stack JValue array and calls Java. An exact
		/// AdendaAlertDialog dispatches virtually. A managed subclass calls this class's Java
		/// method nonvirtually, so an override that calls base reaches Java instead of looping back
		/// through n_SetLayout_I. That path looks up the method ID on every call rather than using
		/// the cache.
		/// </summary>
		[Register ("setLayout", "(I)V", "GetSetLayout_IHandler")]
		public virtual unsafe void SetLayout (int p0)
		{
			if (id_setLayout_I == IntPtr.Zero)
				id_setLayout_I = JNIEnv.GetMethodID (class_ref, "setLayout", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setLayout_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLayout", "(I)V"), __args);
			} finally {
			}
		}

		static Delegate GetSetListener_Lsdk_adenda_widget_AlertDialogFragmentListener_Handler ()
		{
			if (cb_setListener_Lsdk_adenda_widget_AlertDialogFragmentListener_ == null)
				cb_setListener_Lsdk_adenda_widget_AlertDialogFragmentListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetListener_Lsdk_adenda_widget_AlertDialogFragmentListener_);
			return cb_setListener_Lsdk_adenda_widget_AlertDialogFragmentListener_;
		}

		/// <summary>
		/// Java's entry into the managed SetListener. The instance is found the same way as in
		/// n_SetLayout_I.
		/// </summary>
		static void n_SetListener_Lsdk_adenda_widget_AlertDialogFragmentListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			AdendaAlertDialog __this = Java.Lang.Object.GetObject<AdendaAlertDialog> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener is wrapped without taking over the caller's reference.
			IAlertDialogFragmentListener p0 = Java.Lang.Object.GetObject<IAlertDialogFragmentListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetListener (p0);
		}

		/// <summary>
		/// Sends the listener to Java's setListener, using the same dispatch rule as SetLayout.
		/// Unlike writing the Listener property, this runs whatever Java's setListener does.
		/// </summary>
		[Register ("setListener", "(Lsdk/adenda/widget/AlertDialogFragmentListener;)V", "GetSetListener_Lsdk_adenda_widget_AlertDialogFragmentListener_Handler")]
		public virtual unsafe void SetListener (global::Sdk.Adenda.Widget.IAlertDialogFragmentListener p0)
		{
			if (id_setListener_Lsdk_adenda_widget_AlertDialogFragmentListener_ == IntPtr.Zero)
				id_setListener_Lsdk_adenda_widget_AlertDialogFragmentListener_ = JNIEnv.GetMethodID (class_ref, "setListener", "(Lsdk/adenda/widget/AlertDialogFragmentListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setListener_Lsdk_adenda_widget_AlertDialogFragmentListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setListener", "(Lsdk/adenda/widget/AlertDialogFragmentListener;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Builds the Java-side object that forwards listener calls to this dialog.
		/// </summary>
		IAlertDialogFragmentListenerImplementor __CreateIAlertDialogFragmentListenerImplementor ()
		{
			return new IAlertDialogFragmentListenerImplementor (this);
		}
	}
}
