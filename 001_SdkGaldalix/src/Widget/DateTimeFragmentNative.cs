/*
 * Gives managed code a handle to a Java Fragment subclass, plus string constants that serve as
 * argument keys and text alignment values. The public parameterless constructor creates the
 * backing Java object itself. It starts from a null handle and returns early if one is already
 * bound. Otherwise it instantiates the Java class of a managed subclass, or calls the cached
 * no-argument constructor of this class.
 */
using System;
using Android.Runtime;

namespace Sdk.Adenda.Widget {

	/// <summary>
	/// This fragment displays the current Date and Time
	/// </summary>
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='DateTimeFragmentNative']"
	[global::Android.Runtime.Register ("sdk/adenda/widget/DateTimeFragmentNative", DoNotGenerateAcw=true)]
	public class DateTimeFragmentNative : global::Android.App.Fragment {

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='DateTimeFragmentNative']/field[@name='TIME_12HOUR_ARG']"
		[Register ("TIME_12HOUR_ARG")]
		public const string Time12hourArg = "time_12hour_arg";
		/// <summary>
		/// Caches the JNI class reference. FindClass fills it on the first read of class_ref, and
		/// the constructor's method ID is looked up against it.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/widget/DateTimeFragmentNative", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType identify DateTimeFragmentNative for JNI dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get {
				return typeof (DateTimeFragmentNative);
			}
		}

		/// <summary>
		/// Wraps an existing Java instance. The transfer argument says whether this wrapper takes
		/// over the reference.
		/// </summary>
		protected DateTimeFragmentNative (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='DateTimeFragmentNative']/field[@name='TXT_CENTER_JUSTIFY']"
		[Register ("TXT_CENTER_JUSTIFY")]
		public const string TxtCenterJustify = "center";

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='DateTimeFragmentNative']/field[@name='TXT_COLOR_ARG']"
		[Register ("TXT_COLOR_ARG")]
		public const string TxtColorArg = "txt_color_arg";

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='DateTimeFragmentNative']/field[@name='TXT_DIRECTION_ARG']"
		[Register ("TXT_DIRECTION_ARG")]
		public const string TxtDirectionArg = "txt_direction_arg";

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='DateTimeFragmentNative']/field[@name='TXT_LEFT_JUSTIFY']"
		[Register ("TXT_LEFT_JUSTIFY")]
		public const string TxtLeftJustify = "left";

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='DateTimeFragmentNative']/field[@name='TXT_RIGHT_JUSTIFY']"
		[Register ("TXT_RIGHT_JUSTIFY")]
		public const string TxtRightJustify = "right";

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='DateTimeFragmentNative']/field[@name='TXT_SHADOW_ARG']"
		[Register ("TXT_SHADOW_ARG")]
		public const string TxtShadowArg = "txt_shadow_arg";

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='DateTimeFragmentNative']/field[@name='TXT_SIZE_ARG']"
		[Register ("TXT_SIZE_ARG")]
		public const string TxtSizeArg = "txt_size_arg";

		/// <summary>
		/// Caches the no-argument constructor ID after its first lookup, shared by all instances of
		/// this exact type.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='DateTimeFragmentNative']/constructor[@name='DateTimeFragmentNative' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public DateTimeFragmentNative () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already bound to this peer, the constructor returns, so no
			// second Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// For a managed subclass, the Java class to instantiate is found from GetType(),
				// so the new object is the subclass's Java counterpart rather than a plain
				// DateTimeFragmentNative.
				if (GetType () != typeof (DateTimeFragmentNative)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					// The constructor runs in two steps. SetHandle binds the allocated object
					// first, so calls made from the Java constructor resolve to this managed
					// instance.
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// For the exact type, allocation and construction use class_ref and the cached ID,
				// skipping the lookup by managed type used above.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor), 
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		static IntPtr id_newInstance_Ljava_lang_String_Ljava_lang_Integer_ZZ;
	}
}
