/*
 * Gives read-only managed access to a Java ContentParams object: its action URI, dominant color
 * and integer type. Each getter resolves a JNI method ID on first use, caches it in a static
 * field, and calls the Java getter on the wrapped handle. The n_ callbacks run the other way, so a
 * managed subclass override can answer calls made from Java. The integer constants 1 to 4 are C#
 * consts, so their values are copied into calling code when it is compiled.
 */
using System;
using Android.Runtime;

namespace Sdk.Adenda.Widget {

	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='ContentParams']"
	[global::Android.Runtime.Register ("sdk/adenda/widget/ContentParams", DoNotGenerateAcw=true)]
	public class ContentParams : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='ContentParams']/field[@name='ADENDA_AD_TYPE']"
		[Register ("ADENDA_AD_TYPE")]
		public const int AdendaAdType = 1;
		/// <summary>
		/// Caches the JNI class reference. FindClass fills it through ref on first use, and each
		/// method ID below is looked up against it.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/widget/ContentParams", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType identify ContentParams for the dispatch choice each
		/// getter makes.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get {
				return typeof (ContentParams);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='ContentParams']/field[@name='CUSTOM_CONTENT_TYPE']"
		[Register ("CUSTOM_CONTENT_TYPE")]
		public const int CustomContentType = 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='ContentParams']/field[@name='HOUSE_AD_TYPE']"
		[Register ("HOUSE_AD_TYPE")]
		public const int HouseAdType = 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='ContentParams']/field[@name='NATIVE_CONTENT_TYPE']"
		[Register ("NATIVE_CONTENT_TYPE")]
		public const int NativeContentType = 4;

		/// <summary>
		/// With only this protected constructor, instances come from wrapping existing Java objects
		/// or from subclasses.
		/// </summary>
		protected ContentParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_getActionUri;
#pragma warning disable 0169
		/// <summary>
		/// Builds and caches the delegate Java calls for getActionUri on a managed subclass. The
		/// Register attribute on the ActionUri getter names this method.
		/// </summary>
		static Delegate GetGetActionUriHandler ()
		{
			if (cb_getActionUri == null)
				cb_getActionUri = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetActionUri);
			return cb_getActionUri;
		}

		/// <summary>
		/// Converts the managed ActionUri into a new Java string and returns that local reference
		/// to the Java caller.
		/// </summary>
		static IntPtr n_GetActionUri (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.ContentParams __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.ContentParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ActionUri);
		}
#pragma warning restore 0169

		static IntPtr id_ctor_ILjava_lang_String_I;

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='ContentParams']/method[@name='getActionUri' and count(parameter)=0]"
		public virtual unsafe string ActionUri {
			[Register ("getActionUri", "()Ljava/lang/String;", "GetGetActionUriHandler")]
			get {
				// A zero value means the ID has not been looked up yet. After the first read it is
				// shared by all instances.
				if (id_getActionUri == IntPtr.Zero)
					id_getActionUri = JNIEnv.GetMethodID (class_ref, "getActionUri", "()Ljava/lang/String;");
				try {

					// GetString with TransferLocalRef converts the returned Java string to .NET
					// and takes over the local reference, so repeated reads do not pile up local
					// references.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getActionUri), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getActionUri", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getDominantColor;
#pragma warning disable 0169
		static Delegate GetGetDominantColorHandler ()
		{
			if (cb_getDominantColor == null)
				cb_getDominantColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDominantColor);
			return cb_getDominantColor;
		}

		/// <summary>
		/// Returns the managed DominantColor directly. An int needs no reference handling across
		/// JNI.
		/// </summary>
		static int n_GetDominantColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.ContentParams __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.ContentParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DominantColor;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='ContentParams']/method[@name='getDominantColor' and count(parameter)=0]"
		public virtual unsafe int DominantColor {
			[Register ("getDominantColor", "()I", "GetGetDominantColorHandler")]
			get {
				if (id_getDominantColor == IntPtr.Zero)
					id_getDominantColor = JNIEnv.GetMethodID (class_ref, "getDominantColor", "()I");
				try {

					// An exact ContentParams uses a virtual call. A managed subclass calls
					// ContentParams' Java getter non-virtually, so a subclass override calling
					// base does not loop back into itself.
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getDominantColor);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDominantColor", "()I"));
				} finally {
				}
			}
		}

		static Delegate cb_getType;
#pragma warning disable 0169
		static Delegate GetGetTypeHandler ()
		{
			if (cb_getType == null)
				cb_getType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetType);
			return cb_getType;
		}

		/// <summary>
		/// Forwards Java's getType to the managed Type property. Despite its name, this method is
		/// unrelated to object.GetType.
		/// </summary>
		static int n_GetType (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.ContentParams __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.ContentParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Type;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='ContentParams']/method[@name='getType' and count(parameter)=0]"
		public virtual unsafe int Type {
			[Register ("getType", "()I", "GetGetTypeHandler")]
			get {
				if (id_getType == IntPtr.Zero)
					id_getType = JNIEnv.GetMethodID (class_ref, "getType", "()I");
				try {

					// GetType() here is System.Object.GetType(), the managed runtime type, not the
					// Type property this getter implements.
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getType);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getType", "()I"));
				} finally {
				}
			}
		}

		/// <summary>
		/// The method ID caches are zero until each getter's first read, then shared by every
		/// instance. They are declared after use, which C# allows for fields.
		/// </summary>
		static IntPtr id_getActionUri;
		static IntPtr id_getDominantColor;
		static IntPtr id_getType;
	}
}
