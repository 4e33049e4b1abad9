/*
 * Wraps the Java enum nested in AdendaUnlockWidget so that C# code can read its constants and pass
 * them to Java. Each constant's property looks up its static field ID on first use, caches it in a
 * static IntPtr, and then reads the field through JNI on every call. class_ref finds the Java
 * class and caches its handle in java_class_handle, and every field and method lookup here goes
 * through it.
 */
using System;
using Android.Runtime;

namespace Sdk.Adenda.Widget
{
	[Register("sdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS", DoNotGenerateAcw = true)]
	public sealed class AdendaUnlockWidgetCTA_STATUS : Java.Lang.Enum
	{
		/// <summary>
		/// The runtime calls this when it wraps an existing Java constant. transfer says whether
		/// the wrapper takes over the JNI reference.
		/// </summary>
		internal AdendaUnlockWidgetCTA_STATUS(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		internal static IntPtr class_ref
		{
			get { return JNIEnv.FindClass("sdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS", ref java_class_handle); }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// which C# type this binding stands for when it resolves members.
		/// </summary>
		protected override IntPtr ThresholdClass
		{
			get { return class_ref; }
		}

		protected override Type ThresholdType
		{
			get { return typeof(AdendaUnlockWidgetCTA_STATUS); }
		}

		static IntPtr DISABLED_jfieldId;

		[Register("DISABLED")]
		public static AdendaUnlockWidgetCTA_STATUS Disabled
		{
			get
			{
				// Zero means the field has not been looked up yet. Two threads may both do the
				// lookup, and each gets the same field ID.
				if (DISABLED_jfieldId == IntPtr.Zero)
				{
					DISABLED_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "DISABLED", "Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;");
				}
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, DISABLED_jfieldId);
				// TransferLocalRef gives the wrapper ownership of the local reference that
				// GetStaticObjectField returned, so the wrapper releases it.
				return GetObject<AdendaUnlockWidgetCTA_STATUS>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr ENABLED_jfieldId;

		[Register("ENABLED")]
		public static AdendaUnlockWidgetCTA_STATUS Enabled
		{
			get
			{
				if (ENABLED_jfieldId == IntPtr.Zero)
				{
					ENABLED_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "ENABLED", "Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;");
				}
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, ENABLED_jfieldId);
				return GetObject<AdendaUnlockWidgetCTA_STATUS>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr INTERACTIVE_OFF_jfieldId;

		[Register("INTERACTIVE_OFF")]
		public static AdendaUnlockWidgetCTA_STATUS InteractiveOff
		{
			get
			{
				if (INTERACTIVE_OFF_jfieldId == IntPtr.Zero)
				{
					INTERACTIVE_OFF_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "INTERACTIVE_OFF", "Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;");
				}
				IntPtr __ret = JNIEnv.GetStaticObjectField(class_ref, INTERACTIVE_OFF_jfieldId);
				return GetObject<AdendaUnlockWidgetCTA_STATUS>(__ret, JniHandleOwnership.TransferLocalRef);
			}
		}
		internal static IntPtr java_class_handle;
		static IntPtr id_valueOf_Ljava_lang_String_;
		static IntPtr id_values;
		/// <summary>
		/// Java's values() returns a new array of every constant in declaration order. GetArray
		/// turns that array into a C# array of wrappers.
		/// </summary>
		[Register("values", "()[Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;", "")]
		public static AdendaUnlockWidgetCTA_STATUS[] Values()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID(class_ref, "values", "()[Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;");
			try
			{
				return (AdendaUnlockWidgetCTA_STATUS[])JNIEnv.GetArray(JNIEnv.CallStaticObjectMethod(class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof(AdendaUnlockWidgetCTA_STATUS));
			}
			finally
			{
			}
		}
	}
}
