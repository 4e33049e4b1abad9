/*
 * Exposes the Java class LockScreenCallback, a subclass of
 * AdendaButtonHelper.LockscreenLaunchCallback, to .NET; instances come only from wrapping an
 * existing Java handle through the protected constructor.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Sdk.Adenda.Widget {
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='LockScreenCallback']"
	[global::Android.Runtime.Register ("sdk/adenda/widget/LockScreenCallback", DoNotGenerateAcw=true)]
	public partial class LockScreenCallback : global::Sdk.Adenda.Widget.AdendaButtonHelper.LockscreenLaunchCallback {
		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass fills java_class_handle on first access and returns the cached handle after
		/// that.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/widget/LockScreenCallback", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (LockScreenCallback); }
		}

		protected LockScreenCallback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Lsdk_adenda_widget_AdendaButtonCallback_;
	}
}
