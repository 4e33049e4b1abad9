/*
 * Bridges a Java listener interface with two string callbacks, one for OK presses and one for
 * cancel presses, into .NET in both directions. The invoker wraps a Java object that already
 * implements the interface. Calls from .NET look up the Java method on that object's runtime class
 * and invoke it through JNI. The static n_ handlers take calls coming from Java and forward them
 * to the managed peer. The implementor works the other way: it creates a Java peer whose callbacks
 * raise .NET handlers with the stored sender and an EventArgs carrying the string.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Sdk.Adenda.Widget {
	[global::Android.Runtime.Register ("sdk/adenda/widget/AlertDialogFragmentListener", DoNotGenerateAcw=true)]
	internal partial class IAlertDialogFragmentListenerInvoker : global::Java.Lang.Object, IAlertDialogFragmentListener {
		/// <summary>
		/// Resolved once per process when the type is first used; only Validate reads it, to check
		/// that a handle really implements the interface before it is wrapped.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("sdk/adenda/widget/AlertDialogFragmentListener");
		/// <summary>
		/// Global reference to the concrete Java class of the wrapped object, taken in the
		/// constructor and released in Dispose; method IDs are looked up against it rather than
		/// against the interface.
		/// </summary>
		IntPtr class_ref;

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IAlertDialogFragmentListenerInvoker); }
		}

		public static new IAlertDialogFragmentListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IAlertDialogFragmentListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs inside the base constructor call, so a handle to any other Java type is
			// rejected with InvalidCastException before the wrapper takes ownership of it.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						JNIEnv.GetClassNameFromInstance (handle), "sdk.adenda.widget.AlertDialogFragmentListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deleting the global class reference here keeps it from outliving the wrapper;
			// zeroing it afterwards makes a second Dispose skip the delete.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAlertDialogFragmentListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that is valid only in the current JNI frame,
			// so it is promoted to a global one and the local one is freed straight away.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onCancelButtonPressed_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnCancelButtonPressed_Ljava_lang_String_Handler ()
		{
			// The delegate is built on first request and kept in a static field, so every
			// registration of this Java method reuses one wrapper around n_OnCancelButtonPressed.
			if (cb_onCancelButtonPressed_Ljava_lang_String_ == null)
				cb_onCancelButtonPressed_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnCancelButtonPressed_Ljava_lang_String_);
			return cb_onCancelButtonPressed_Ljava_lang_String_;
		}

		static void n_OnCancelButtonPressed_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Called from Java; DoNotTransfer leaves ownership of both incoming handles with the
			// caller, so the peer lookup and the string copy do not release them.
			global::Sdk.Adenda.Widget.IAlertDialogFragmentListener __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.IAlertDialogFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnCancelButtonPressed (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached per instance after the first call, because it is resolved against this object's
		/// class_ref.
		/// </summary>
		IntPtr id_onCancelButtonPressed_Ljava_lang_String_;
		public unsafe void OnCancelButtonPressed (string p0)
		{
			if (id_onCancelButtonPressed_Ljava_lang_String_ == IntPtr.Zero)
				id_onCancelButtonPressed_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onCancelButtonPressed", "(Ljava/lang/String;)V");
			// The .NET string becomes a Java string local reference, passed as the single JValue
			// argument and deleted once the call returns so repeated presses do not pile up local
			// references.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod (Handle, id_onCancelButtonPressed_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Same lazy, cached delegate as for the cancel callback, here wrapping
		/// n_OnOkButtonPressed.
		/// </summary>
		static Delegate cb_onOkButtonPressed_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnOkButtonPressed_Ljava_lang_String_Handler ()
		{
			if (cb_onOkButtonPressed_Ljava_lang_String_ == null)
				cb_onOkButtonPressed_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnOkButtonPressed_Ljava_lang_String_);
			return cb_onOkButtonPressed_Ljava_lang_String_;
		}

		static void n_OnOkButtonPressed_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Sdk.Adenda.Widget.IAlertDialogFragmentListener __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.IAlertDialogFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnOkButtonPressed (p0);
		}
#pragma warning restore 0169

		IntPtr id_onOkButtonPressed_Ljava_lang_String_;
		public unsafe void OnOkButtonPressed (string p0)
		{
			if (id_onOkButtonPressed_Ljava_lang_String_ == IntPtr.Zero)
				id_onOkButtonPressed_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onOkButtonPressed", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod (Handle, id_onOkButtonPressed_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	public partial class CancelButtonPressedEventArgs : global::System.EventArgs {
		/// <summary>
		/// Holds the string that came with the cancel callback, exposed read-only through P0.
		/// </summary>
		public CancelButtonPressedEventArgs (string p0)
		{
			this.p0 = p0;
		}

		string p0;
		public string P0 {
			get { return p0; }
		}
	} /* class CancelButtonPressedEventArgs */

	public partial class OkButtonPressedEventArgs : global::System.EventArgs {
		public OkButtonPressedEventArgs (string p0)
		{
			this.p0 = p0;
		}

		string p0;
		public string P0 {
			get { return p0; }
		}
	} /* class OkButtonPressedEventArgs */

	[global::Android.Runtime.Register ("mono/sdk/adenda/widget/AlertDialogFragmentListenerImplementor")]
	sealed partial class IAlertDialogFragmentListenerImplementor : global::Java.Lang.Object, IAlertDialogFragmentListener {
		/// <summary>
		/// Creation takes two steps: StartCreateInstance allocates a Java object of the peer class,
		/// and FinishCreateInstance runs its no-argument constructor once this wrapper holds the
		/// handle; TransferLocalRef hands the local reference to the wrapper.
		/// </summary>
		public IAlertDialogFragmentListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/sdk/adenda/widget/AlertDialogFragmentListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			this.sender = sender;
		}

		/// <summary>
		/// Passed as the sender to every handler, so subscribers see the object they attached to
		/// rather than this implementor.
		/// </summary>
		object sender;

		public EventHandler<CancelButtonPressedEventArgs> OnCancelButtonPressedHandler;
		public void OnCancelButtonPressed (string p0)
		{
			// Copying the field first means a handler removed on another thread between the null
			// check and the call cannot turn into a null invocation.
			var __h = OnCancelButtonPressedHandler;
			if (__h != null)
				__h (sender, new CancelButtonPressedEventArgs (p0));
		}

		public EventHandler<OkButtonPressedEventArgs> OnOkButtonPressedHandler;
		public void OnOkButtonPressed (string p0)
		{
			var __h = OnOkButtonPressedHandler;
			if (__h != null)
				__h (sender, new OkButtonPressedEventArgs (p0));
		}

		/// <summary>
		/// True only when both handler fields are null, so no subscriber is left for either
		/// callback.
		/// </summary>
		internal static bool __IsEmpty (IAlertDialogFragmentListenerImplementor value)
		{
			return value.OnCancelButtonPressedHandler == null && value.OnOkButtonPressedHandler == null;
		}
	}

}
