/*
 * Binds the Java SliderSeekBar, a SeekBar subclass, and exposes one of its Java fields, typed as
 * SeekBar.OnSeekBarChangeListener, as the protected SeekBarChangeListener property. Both accessors
 * resolve the field ID once, then read or write the field on the wrapped object through JNI.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Sdk.Adenda.Widget {
	[global::Android.Runtime.Register ("sdk/adenda/widget/SliderSeekBar", DoNotGenerateAcw=true)]
	public partial class SliderSeekBar : global::Android.Widget.SeekBar {
		/// <summary>
		/// Declared new to hide SeekBar's own handle, so class_ref caches this class rather than
		/// the base class.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/widget/SliderSeekBar", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (SliderSeekBar); }
		}

		protected SliderSeekBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
		static IntPtr id_ctor_Landroid_content_Context_;

		/// <summary>
		/// Shared by the getter and the setter; whichever runs first fills it.
		/// </summary>
		static IntPtr seekBarChangeListener_jfieldId;

#pragma warning disable 0649
		[global::Android.Runtime.Register ("a")]
		protected global::Android.Widget.SeekBar.IOnSeekBarChangeListener SeekBarChangeListener {
			get {
				if (seekBarChangeListener_jfieldId == IntPtr.Zero)
					seekBarChangeListener_jfieldId = JNIEnv.GetFieldID (class_ref, "a", "Landroid/widget/SeekBar$OnSeekBarChangeListener;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, seekBarChangeListener_jfieldId);
				// GetObjectField returns a local reference, and TransferLocalRef makes the
				// returned wrapper its owner.
				return global::Java.Lang.Object.GetObject<global::Android.Widget.SeekBar.IOnSeekBarChangeListener> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (seekBarChangeListener_jfieldId == IntPtr.Zero)
					seekBarChangeListener_jfieldId = JNIEnv.GetFieldID (class_ref, "a", "Landroid/widget/SeekBar$OnSeekBarChangeListener;");
				// The value becomes a local reference only for the SetField call; the finally
				// block deletes it even if SetField throws.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, seekBarChangeListener_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
#pragma warning restore 0649
	}
}
