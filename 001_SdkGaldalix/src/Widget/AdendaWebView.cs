/*
 * Wraps a Java WebView subclass so .NET code can learn when the view has finished loading content.
 * Calls into Java look up a JNI method ID once, cache it in a static field, and invoke it on the
 * wrapped handle. Calls from Java arrive in static n_ callbacks, which find the managed object and
 * forward to its managed member. The Complete event creates one IOnCompleteListenerImplementor,
 * passes it to SetOnCompleteListener and keeps only a weak reference to it, so adding or removing
 * handlers edits that object's Handler delegate. IOnCompleteListenerInvoker lets managed code call
 * onContentLoaded on a listener object that exists on the Java side.
 */
using System;
using Android.Runtime;

namespace Sdk.Adenda.Widget {


	/// <summary>
	/// Minimal android.webkit.WebView customization to identify when the view is done loading content
	/// </summary>
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaWebView']"
	[global::Android.Runtime.Register("sdk/adenda/widget/AdendaWebView", DoNotGenerateAcw=true)]
	public partial class AdendaWebView : global::Android.Webkit.WebView {
		/// <summary>
		/// Caches the JNI class reference. FindClass fills it through ref on the first read of
		/// class_ref, so later reads skip the lookup. The field hides the WebView field of the same
		/// name, so this type resolves its own Java class.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/widget/AdendaWebView", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this wrapper
		/// mirrors. Methods compare GetType() with ThresholdType to choose between virtual and
		/// non-virtual Java dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get {
				return typeof (AdendaWebView);
			}
		}

		/// <summary>
		/// Used when a managed peer is needed for an existing Java instance. The transfer argument
		/// says whether this wrapper takes over the JNI reference.
		/// </summary>
		protected AdendaWebView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_setOnCompleteListener_Lsdk_adenda_widget_AdendaWebView_OnCompleteListener_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate that Java calls for setOnCompleteListener on its first request,
		/// wraps it with JNINativeWrapper, and caches it. The Register attribute above
		/// SetOnCompleteListener finds this method by name.
		/// </summary>
		static Delegate GetSetOnCompleteListener_Lsdk_adenda_widget_AdendaWebView_OnCompleteListener_Handler ()
		{
			if (cb_setOnCompleteListener_Lsdk_adenda_widget_AdendaWebView_OnCompleteListener_ == null)
				cb_setOnCompleteListener_Lsdk_adenda_widget_AdendaWebView_OnCompleteListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnCompleteListener_Lsdk_adenda_widget_AdendaWebView_OnCompleteListener_);
			return cb_setOnCompleteListener_Lsdk_adenda_widget_AdendaWebView_OnCompleteListener_;
		}

		/// <summary>
		/// Java-to-.NET entry point. It resolves the view and the listener from their raw handles
		/// with DoNotTransfer, so the caller keeps its references. It then calls the virtual
		/// managed method, so a subclass override runs.
		/// </summary>
		static void n_SetOnCompleteListener_Lsdk_adenda_widget_AdendaWebView_OnCompleteListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Sdk.Adenda.Widget.AdendaWebView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaWebView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Sdk.Adenda.Widget.AdendaWebView.IOnCompleteListener p0 = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaWebView.IOnCompleteListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetOnCompleteListener (p0);
		}
#pragma warning restore 0169

		static IntPtr id_setOnCompleteListener_Lsdk_adenda_widget_AdendaWebView_OnCompleteListener_;
		[Register ("setOnCompleteListener", "(Lsdk/adenda/widget/AdendaWebView$OnCompleteListener;)V", "GetSetOnCompleteListener_Lsdk_adenda_widget_AdendaWebView_OnCompleteListener_Handler")]
		public virtual unsafe void SetOnCompleteListener (global::Sdk.Adenda.Widget.AdendaWebView.IOnCompleteListener p0)
		{
			// A zero value means the method ID has not been looked up yet. After the first call,
			// every instance reuses it.
			if (id_setOnCompleteListener_Lsdk_adenda_widget_AdendaWebView_OnCompleteListener_ == IntPtr.Zero)
				id_setOnCompleteListener_Lsdk_adenda_widget_AdendaWebView_OnCompleteListener_ = JNIEnv.GetMethodID (class_ref, "setOnCompleteListener", "(Lsdk/adenda/widget/AdendaWebView$OnCompleteListener;)V");
			try {
				// Allocates one argument slot on the stack. JValue(p0) carries the listener's Java
				// handle.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// For an exact AdendaWebView, a normal virtual call is made. For a managed
				// subclass, a non-virtual call targets AdendaWebView's Java method, so a subclass
				// override that calls base does not route back into itself.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setOnCompleteListener_Lsdk_adenda_widget_AdendaWebView_OnCompleteListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnCompleteListener", "(Lsdk/adenda/widget/AdendaWebView$OnCompleteListener;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Holds the implementor created by the Complete event between add and remove calls,
		/// without keeping it alive through this field alone.
		/// </summary>
		WeakReference weak_implementor_SetOnCompleteListener;

		// Metadata.xml XPath interface reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaWebView']/interface[@name='AdendaWebView.OnCompleteListener']"
		[Register ("sdk/adenda/widget/AdendaWebView$OnCompleteListener", "", "Sdk.Adenda.Widget.AdendaWebView/IOnCompleteListenerInvoker")]
		public interface IOnCompleteListener : global::Android.Runtime.IJavaObject {
			
			/// <summary>
			/// The third argument names the handler getter and the assembly used when Java calls
			/// onContentLoaded on a managed implementation.
			/// </summary>
			[Register ("onContentLoaded", "()V", "GetOnContentLoadedHandler:Sdk.Adenda.Widget.AdendaWebView/IOnCompleteListenerInvoker, Adenda.Android")]
			void OnContentLoaded ();
		}

		[global::Android.Runtime.Register ("sdk/adenda/widget/AdendaWebView$OnCompleteListener", DoNotGenerateAcw=true)]
		internal class IOnCompleteListenerInvoker : global::Java.Lang.Object, IOnCompleteListener {

			/// <summary>
			/// A per-instance global reference to the wrapped object's concrete Java class, so
			/// method IDs are resolved against that class.
			/// </summary>
			IntPtr class_ref;

			public IOnCompleteListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is valid only in the current JNI
				// frame. Promoting it to a global reference and deleting the local keeps the class
				// usable across calls. Dispose releases it.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// The interface class that Validate checks incoming handles against.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("sdk/adenda/widget/AdendaWebView$OnCompleteListener");

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IOnCompleteListenerInvoker); }
			}

			public static IOnCompleteListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<Sdk.Adenda.Widget.AdendaWebView.IOnCompleteListener> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor stores the handle, so a handle of the wrong Java
			/// type throws InvalidCastException, naming both types, right away.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "sdk.adenda.widget.AdendaWebView.OnCompleteListener"));
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference and zeroes it, so a second Dispose skips the
			/// delete. Then the base releases the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			static Delegate cb_onContentLoaded;
#pragma warning disable 0169
			static Delegate GetOnContentLoadedHandler ()
			{
				if (cb_onContentLoaded == null)
					cb_onContentLoaded = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnContentLoaded);
				return cb_onContentLoaded;
			}

			/// <summary>
			/// Java calling onContentLoaded on this object: GetObject finds the managed peer and
			/// the call is forwarded to it.
			/// </summary>
			static void n_OnContentLoaded (IntPtr jnienv, IntPtr native__this)
			{
				global::Sdk.Adenda.Widget.AdendaWebView.IOnCompleteListener __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.AdendaWebView.IOnCompleteListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnContentLoaded ();
			}
#pragma warning restore 0169

			/// <summary>
			/// The field is per instance because the ID belongs to this instance's class_ref, not
			/// to a shared class.
			/// </summary>
			IntPtr id_onContentLoaded;
			public void OnContentLoaded ()
			{
				if (id_onContentLoaded == IntPtr.Zero)
					id_onContentLoaded = JNIEnv.GetMethodID (class_ref, "onContentLoaded", "()V");
				JNIEnv.CallVoidMethod  (Handle, id_onContentLoaded);
			}

		}

		[global::Android.Runtime.Register ("mono/sdk/adenda/widget/AdendaWebView_OnCompleteListenerImplementor")]
		internal sealed class IOnCompleteListenerImplementor : global::Java.Lang.Object, IOnCompleteListener {
			object sender;

			public IOnCompleteListenerImplementor (object sender) :
				base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/sdk/adenda/widget/AdendaWebView_OnCompleteListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				// The base constructor has already taken the local reference from
				// StartCreateInstance. FinishCreateInstance then runs the Java no-argument
				// constructor on that handle.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}

#pragma warning disable 0649
			public EventHandler Handler;
#pragma warning restore 0649

			public void OnContentLoaded ()
			{
				// The handler is copied to a local before the null check, so a removal between the
				// check and the call cannot cause a null dereference.
				var __h = Handler;
				if (__h != null)
					__h (sender, new EventArgs ());
			}

			/// <summary>
			/// Used by the remove path. Once the last handler is gone, Handler is null, and the
			/// view's listener is cleared through SetOnCompleteListener(null).
			/// </summary>
			internal static bool __IsEmpty (IOnCompleteListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		/// <summary>
		/// Adding a handler reuses the implementor behind the weak reference if it is still alive.
		/// Otherwise it creates one with __CreateIOnCompleteListenerImplementor and installs it
		/// with SetOnCompleteListener. Removing a handler subtracts it and clears the Java listener
		/// when __IsEmpty reports no handlers left.
		/// </summary>
		public event EventHandler Complete {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<IOnCompleteListener, IOnCompleteListenerImplementor>(
						ref weak_implementor_SetOnCompleteListener,
						__CreateIOnCompleteListenerImplementor,
						SetOnCompleteListener,
						__h => __h.Handler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<IOnCompleteListener, IOnCompleteListenerImplementor>(
						ref weak_implementor_SetOnCompleteListener,
						IOnCompleteListenerImplementor.__IsEmpty,
						__v => SetOnCompleteListener (null),
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Passes this view as the sender, so every Complete handler receives the view that
		/// finished loading.
		/// </summary>
		IOnCompleteListenerImplementor __CreateIOnCompleteListenerImplementor ()
		{
			return new IOnCompleteListenerImplementor (this);
		}

		static IntPtr id_ctor_Landroid_content_Context_;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
	}
}
