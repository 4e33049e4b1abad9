using System;
using Android.Runtime;

namespace Sdk.Galdalix.Widget {
	[global::Android.Runtime.Register ("sdk/galdalix/widget/GaldalixDialog", DoNotGenerateAcw=true)]
	public partial class GaldalixDialog : global::Android.App.DialogFragment {

		internal static IntPtr java_class_handle;

		protected GaldalixDialog (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/galdalix/widget/GaldalixDialog", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (GaldalixDialog); }
		}
	}
}
