/*
 * Exposes a Java enum's six constants and its values() method to C# through JNI. Each constant
 * getter resolves its static field ID once, caches it, reads the field against class_ref, and
 * wraps the returned reference in a managed Position. class_ref finds the Java class by name and
 * keeps its handle in java_class_handle, which all getters and Values share. ThresholdClass and
 * ThresholdType tie this wrapper to that Java class for the base binding machinery.
 */
using System;
using Android.Runtime;

namespace PollFishSDK.Constants
{
	/// <summary>
	/// DoNotGenerateAcw = true means no Android callable wrapper is generated, because the Java
	/// class already exists in the bound library.
	/// </summary>
	[Register ("com/pollfish/constants/Position", DoNotGenerateAcw = true)]
	public sealed class Position : Java.Lang.Enum
	{
		static IntPtr BOTTOM_LEFT_jfieldId;
		static IntPtr BOTTOM_RIGHT_jfieldId;
		static IntPtr MIDDLE_LEFT_jfieldId;
		static IntPtr MIDDLE_RIGHT_jfieldId;
		static IntPtr TOP_LEFT_jfieldId;
		static IntPtr TOP_RIGHT_jfieldId;

		/// <summary>
		/// Starts at IntPtr.Zero; FindClass fills it on first use so later class_ref reads reuse
		/// it.
		/// </summary>
		internal static IntPtr java_class_handle;

		static IntPtr id_valueOf_Ljava_lang_String_;
		static IntPtr id_values;

		/// <summary>
		/// Used by the runtime to wrap an existing Java Position; transfer states who owns
		/// javaReference.
		/// </summary>
		internal Position (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		[Register ("BOTTOM_LEFT")]
		public static Position BottomLeft {
			get {
				// IntPtr.Zero marks an unresolved field ID, so the lookup runs only until it
				// succeeds once.
				if (BOTTOM_LEFT_jfieldId == IntPtr.Zero)
					BOTTOM_LEFT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BOTTOM_LEFT", "Lcom/pollfish/constants/Position;");
				IntPtr handle = JNIEnv.GetStaticObjectField (class_ref, BOTTOM_LEFT_jfieldId);
				// TransferLocalRef gives the wrapper ownership of the local reference from the
				// field read.
				return Java.Lang.Object.GetObject<Position> (handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("BOTTOM_RIGHT")]
		public static Position BottomRight {
			get {
				if (BOTTOM_RIGHT_jfieldId == IntPtr.Zero)
					BOTTOM_RIGHT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BOTTOM_RIGHT", "Lcom/pollfish/constants/Position;");
				IntPtr handle = JNIEnv.GetStaticObjectField (class_ref, BOTTOM_RIGHT_jfieldId);
				return Java.Lang.Object.GetObject<Position> (handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("MIDDLE_LEFT")]
		public static Position MiddleLeft {
			get {
				if (MIDDLE_LEFT_jfieldId == IntPtr.Zero)
					MIDDLE_LEFT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MIDDLE_LEFT", "Lcom/pollfish/constants/Position;");
				IntPtr handle = JNIEnv.GetStaticObjectField (class_ref, MIDDLE_LEFT_jfieldId);
				return Java.Lang.Object.GetObject<Position> (handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("MIDDLE_RIGHT")]
		public static Position MiddleRight {
			get {
				if (MIDDLE_RIGHT_jfieldId == IntPtr.Zero)
					MIDDLE_RIGHT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MIDDLE_RIGHT", "Lcom/pollfish/constants/Position;");
				IntPtr handle = JNIEnv.GetStaticObjectField (class_ref, MIDDLE_RIGHT_jfieldId);
				return Java.Lang.Object.GetObject<Position> (handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("TOP_LEFT")]
		public static Position TopLeft {
			get {
				if (TOP_LEFT_jfieldId == IntPtr.Zero)
					TOP_LEFT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TOP_LEFT", "Lcom/pollfish/constants/Position;");
				IntPtr handle = JNIEnv.GetStaticObjectField (class_ref, TOP_LEFT_jfieldId);
				return Java.Lang.Object.GetObject<Position> (handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("TOP_RIGHT")]
		public static Position TopRight {
			get {
				if (TOP_RIGHT_jfieldId == IntPtr.Zero)
					TOP_RIGHT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TOP_RIGHT", "Lcom/pollfish/constants/Position;");
				IntPtr handle = JNIEnv.GetStaticObjectField (class_ref, TOP_RIGHT_jfieldId);
				return Java.Lang.Object.GetObject<Position> (handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr class_ref {
			get {
				// Passing java_class_handle by ref lets FindClass store the class handle and reuse
				// it on later calls.
				return JNIEnv.FindClass ("com/pollfish/constants/Position", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (Position); }
		}

		[Register ("values", "()[Lcom/pollfish/constants/Position;", "")]
		public static Position[] Values ()
		{
			// Same lazy caching as the field IDs, here for the static values() method ID.
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/pollfish/constants/Position;");
			IntPtr array = JNIEnv.CallStaticObjectMethod (class_ref, id_values);
			// GetArray copies the Java array into a managed Position[] and takes ownership of its
			// local reference.
			return (Position[]) JNIEnv.GetArray (array, JniHandleOwnership.TransferLocalRef, typeof (Position));
		}
	}
}
