/*
 * Binds a Java dialog fragment class that adds nothing beyond JNI plumbing: a cached class handle
 * and the threshold values that tell the runtime where the Java class ends and managed subclasses
 * begin.
 */
using System;
using Android.Runtime;

namespace Sdk.Adenda.Widget {
	[global::Android.Runtime.Register ("sdk/adenda/widget/AdendaDialog", DoNotGenerateAcw=true)]
	public partial class AdendaDialog : global::Android.App.DialogFragment {

		internal static IntPtr java_class_handle;

		protected AdendaDialog (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/widget/AdendaDialog", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AdendaDialog); }
		}
	}
}
