/*
 * Lets managed code create and wrap instances of a Java dialog class. The class reference and the
 * constructor ID are cached in static fields on first use. The parameterless constructor builds
 * this Java class, or for a managed subclass, that subclass's own Java class.
 */
using System;
using Android.Runtime;

namespace Sdk.Adenda.Widget {
	[global::Android.Runtime.Register ("sdk/adenda/widget/AdendaOptedInDialog", DoNotGenerateAcw=true)]
	public partial class AdendaOptedInDialog : global::Sdk.Adenda.Widget.AdendaDialog {

		internal static IntPtr java_class_handle;
		static IntPtr id_ctor;

		[Register (".ctor", "()V", "")]
		public AdendaOptedInDialog () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base is called with a zero handle, so a non-zero Handle here means a Java object
			// already exists and creating another would leave two.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Subclasses must create an instance of their own generated Java class, looked up
				// from GetType(), not of AdendaOptedInDialog.
				if (GetType () != typeof (AdendaOptedInDialog)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// StartCreateInstance allocates the object and TransferLocalRef makes this wrapper
				// own the new reference; FinishCreateInstance then runs the "()V" constructor
				// through id_ctor.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		protected AdendaOptedInDialog (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/widget/AdendaOptedInDialog", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AdendaOptedInDialog); }
		}
	}
}
