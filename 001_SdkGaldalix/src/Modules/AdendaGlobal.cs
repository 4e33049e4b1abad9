/*
 * Exposes a Java class to managed code through JNI: constants mirror Java static fields, static
 * members call Java static methods, and virtual members call Java instance methods. Every call
 * resolves the class through class_ref, looks up its JNI method ID on first use and caches it in a
 * static field, then marshals any arguments into a JValue array. For the virtual members, the n_
 * callbacks let Java reach a managed override, and the managed getters switch between a virtual
 * and a nonvirtual JNI call so that an override calling its base reaches the Java code. String
 * arguments become JNI local references that are released in a finally block after the call.
 */
using System;
using System.Text;

using Android.Runtime;

using Java.Interop;
using Android.Telephony;
using System.IO;
using Android.Graphics;

namespace Sdk.Adenda.Modules
{
	[Register("sdk/adenda/modules/AdendaGlobal", DoNotGenerateAcw=true)]
	public partial class AdendaGlobal : Java.Lang.Object
	{
		/// <summary>
		/// Each Register name is the Java static field this constant mirrors; C# const values are
		/// copied into calling code at compile time, so a changed value here only reaches callers
		/// that are rebuilt.
		/// </summary>
		[Register ("ADENDA_DATE_DP_PARAM")]
		public const string AdendaDateDpParam = "adendaDP";

		[Register ("ADENDA_FIRST_TIME")]
		public const string AdendaFirstTime = "first_time_app_launched";

		[Register ("ADENDA_FIRST_TIME_REWARD")]
		public const string AdendaFirstTimeReward = "first_time_reward";

		[Register ("ADENDA_LAST_CACHE_CLEANUP")]
		public const string AdendaLastCacheCleanup = "last_cache_cleanup";

		/// <summary>
		/// -360 lies outside both the valid latitude range (-90 to 90) and the valid longitude
		/// range (-180 to 180).
		/// </summary>
		[Register ("ADENDA_LAT_LONG_DEFAULT")]
		public const float AdendaLatLongDefault = -360f;

		[Register ("DEBUG")]
		public const bool Debug = false;

		[Register ("KEY_VOLUME_DOWN")]
		public const string KeyVolumeDown = "sdk.adenda.lockscreen.VOLUME_DOWN";

		[Register ("KEY_VOLUME_UP")]
		public const string KeyVolumeUp = "sdk.adenda.lockscreen.VOLUME_UP";

		[Register ("UNITY_DEFAULT_ICON_NAME")]
		public const string UnityDefaultIconName = "app_icon";

		/// <summary>
		/// Holds the class handle that FindClass fills in on its first lookup and reuses afterward;
		/// each id_ field below stays IntPtr.Zero until its member's first call stores a method ID,
		/// and each cb_ field holds a callback delegate created once on demand.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor_Landroid_content_Context_;
		static IntPtr id_getAssetImgSubFolder;
		static Delegate cb_getLocalAdImage;
		static IntPtr id_getLocalAdImage;
		static Delegate cb_getLocalAdInputStream;
		static IntPtr id_getLocalAdInputStream;
		static IntPtr id_checkCameraHardware_Landroid_content_Context_;
		static IntPtr id_getActionIntentFromString_Landroid_content_Context_Ljava_lang_String_;
		static Delegate cb_getAdendaAdImage_Ljava_lang_String_;
		static IntPtr id_getAdendaAdImage_Ljava_lang_String_;
		static IntPtr id_getAppId_Landroid_content_Context_;
		static IntPtr id_getAppIntent_Landroid_content_Context_Ljava_lang_String_;
		static IntPtr id_getAppKey_Landroid_content_Context_;
		static IntPtr id_getApplicationIconId_Landroid_content_Context_;
		static IntPtr id_getApplicationName_Landroid_content_Context_;
		static IntPtr id_getConnectivityStatus_Landroid_content_Context_;
		static IntPtr id_getDynamicResIds_Landroid_content_Context_;
		static IntPtr id_getGoogleAdId_Landroid_content_Context_;
		static IntPtr id_getLockscreenDismissKeyguard_Landroid_content_Context_;
		static IntPtr id_getMD5Hash_Ljava_lang_String_;
		static Delegate cb_getSavedImage_Ljava_lang_String_;
		static IntPtr id_getSavedImage_Ljava_lang_String_;
		static IntPtr id_getScreenOffIntentFilter_I;
		static IntPtr id_getUserLatitude_Landroid_content_Context_;
		static IntPtr id_getUserLongitude_Landroid_content_Context_;
		static IntPtr id_isAppInstalled_Landroid_content_Context_Ljava_lang_String_;
		static IntPtr id_setLockscreenDismissKeyguard_Landroid_content_Context_Z;
		static IntPtr id_setUserLatitude_Landroid_content_Context_F;
		static IntPtr id_setUserLongitude_Landroid_content_Context_F;

		/// <summary>
		/// Used by the runtime to wrap an existing Java instance; transfer says whether this
		/// wrapper takes ownership of javaReference or leaves it with the caller.
		/// </summary>
		protected AdendaGlobal (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static IntPtr class_ref {
			get {
				// Passing java_class_handle by ref lets FindClass store the handle on the first
				// call and return the stored one on later calls.
				return JNIEnv.FindClass ("sdk/adenda/modules/AdendaGlobal", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType are compared with GetType() in each virtual member to
		/// choose between a virtual and a nonvirtual Java call.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (AdendaGlobal); }
		}

		public static string AssetImgSubFolder {
			[Register ("getAssetImgSubFolder", "()Ljava/lang/String;", "GetGetAssetImgSubFolderHandler")]
			get {
				// Static methods need GetStaticMethodID rather than GetMethodID; the ID is looked
				// up once and reused for every later read.
				if (id_getAssetImgSubFolder == IntPtr.Zero)
					id_getAssetImgSubFolder = JNIEnv.GetStaticMethodID (class_ref, "getAssetImgSubFolder", "()Ljava/lang/String;");
				try {
					// TransferLocalRef makes GetString take ownership of the returned Java
					// string's local reference and delete it after copying the text into a managed
					// string.
					return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_getAssetImgSubFolder), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Named as the third Register argument, this handler supplies the delegate Java calls when
		/// a managed subclass overrides LocalAdImage; the delegate is built once and cached.
		/// </summary>
		static Delegate GetGetLocalAdImageHandler ()
		{
			if (cb_getLocalAdImage == null)
				cb_getLocalAdImage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocalAdImage);
			return cb_getLocalAdImage;
		}

		static IntPtr n_GetLocalAdImage (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the reference to the Java object still belongs to the
			// Java caller.
			AdendaGlobal __this = Java.Lang.Object.GetObject<AdendaGlobal> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result is turned into a new local reference that is handed back to Java.
			return JNIEnv.ToLocalJniHandle (__this.LocalAdImage);
		}

		public virtual Android.Graphics.Bitmap LocalAdImage {
			[Register ("getLocalAdImage", "()Landroid/graphics/Bitmap;", "GetGetLocalAdImageHandler")]
			get {
				if (id_getLocalAdImage == IntPtr.Zero)
					id_getLocalAdImage = JNIEnv.GetMethodID (class_ref, "getLocalAdImage", "()Landroid/graphics/Bitmap;");
				try {
					// Example: if a subclass overrides LocalAdImage and calls base.LocalAdImage,
					// GetType() is the subclass, so the nonvirtual call runs the Java
					// getLocalAdImage instead of dispatching back through n_GetLocalAdImage into
					// the override and recursing. The nonvirtual path looks up its method ID on
					// every call instead of caching it.
					if (GetType () == ThresholdType)
						return Java.Lang.Object.GetObject<Android.Graphics.Bitmap> (JNIEnv.CallObjectMethod (Handle, id_getLocalAdImage), JniHandleOwnership.TransferLocalRef);
					else
						return Java.Lang.Object.GetObject<Android.Graphics.Bitmap> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLocalAdImage", "()Landroid/graphics/Bitmap;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate GetGetLocalAdInputStreamHandler ()
		{
			if (cb_getLocalAdInputStream == null)
				cb_getLocalAdInputStream = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocalAdInputStream);
			return cb_getLocalAdInputStream;
		}

		static IntPtr n_GetLocalAdInputStream (IntPtr jnienv, IntPtr native__this)
		{
			AdendaGlobal __this = Java.Lang.Object.GetObject<AdendaGlobal> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// InputStreamAdapter presents the managed Stream to Java as a java.io.InputStream.
			return InputStreamAdapter.ToLocalJniHandle (__this.LocalAdInputStream);
		}

		public virtual System.IO.Stream LocalAdInputStream {
			[Register ("getLocalAdInputStream", "()Ljava/io/InputStream;", "GetGetLocalAdInputStreamHandler")]
			get {
				if (id_getLocalAdInputStream == IntPtr.Zero)
					id_getLocalAdInputStream = JNIEnv.GetMethodID (class_ref, "getLocalAdInputStream", "()Ljava/io/InputStream;");
				try {
					// InputStreamInvoker wraps the returned Java InputStream as a System.IO.Stream
					// and takes ownership of its local reference.
					if (GetType () == ThresholdType)
						return InputStreamInvoker.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getLocalAdInputStream), JniHandleOwnership.TransferLocalRef);
					else
						return InputStreamInvoker.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLocalAdInputStream", "()Ljava/io/InputStream;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate GetGetAdendaAdImage_Ljava_lang_String_Handler ()
		{
			if (cb_getAdendaAdImage_Ljava_lang_String_ == null)
				cb_getAdendaAdImage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetAdendaAdImage_Ljava_lang_String_);
			return cb_getAdendaAdImage_Ljava_lang_String_;
		}

		static IntPtr n_GetAdendaAdImage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			AdendaGlobal __this = Java.Lang.Object.GetObject<AdendaGlobal> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The string is copied into managed memory without taking ownership, because Java
			// still owns native_p0.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetAdendaAdImage (p0));
		}

		[Register ("getAdendaAdImage", "(Ljava/lang/String;)Landroid/graphics/Bitmap;", "GetGetAdendaAdImage_Ljava_lang_String_Handler")]
		public virtual unsafe Android.Graphics.Bitmap GetAdendaAdImage (string p0)
		{
			if (id_getAdendaAdImage_Ljava_lang_String_ == IntPtr.Zero)
				id_getAdendaAdImage_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getAdendaAdImage", "(Ljava/lang/String;)Landroid/graphics/Bitmap;");
			// NewString creates a local reference that has to be deleted by hand; the finally
			// block below does this.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// A single stack slot is enough for the one string argument, and that memory goes
				// away when the method returns.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					return Java.Lang.Object.GetObject<Android.Graphics.Bitmap> (JNIEnv.CallObjectMethod (Handle, id_getAdendaAdImage_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return Java.Lang.Object.GetObject<Android.Graphics.Bitmap> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAdendaAdImage", "(Ljava/lang/String;)Landroid/graphics/Bitmap;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when the Java call throws, so a failing lookup or call does not leave
				// the string's local reference behind.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetGetSavedImage_Ljava_lang_String_Handler ()
		{
			if (cb_getSavedImage_Ljava_lang_String_ == null)
				cb_getSavedImage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetSavedImage_Ljava_lang_String_);
			return cb_getSavedImage_Ljava_lang_String_;
		}

		static IntPtr n_GetSavedImage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			AdendaGlobal __this = Java.Lang.Object.GetObject<AdendaGlobal> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetSavedImage (p0));
		}

		[Register ("getSavedImage", "(Ljava/lang/String;)Landroid/graphics/Bitmap;", "GetGetSavedImage_Ljava_lang_String_Handler")]
		public virtual unsafe Android.Graphics.Bitmap GetSavedImage (string p0)
		{
			// Follows the same steps as GetAdendaAdImage, with the argument, cache field and Java
			// method name as the only differences.
			if (id_getSavedImage_Ljava_lang_String_ == IntPtr.Zero)
				id_getSavedImage_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getSavedImage", "(Ljava/lang/String;)Landroid/graphics/Bitmap;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					return Java.Lang.Object.GetObject<Android.Graphics.Bitmap> (JNIEnv.CallObjectMethod (Handle, id_getSavedImage_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return Java.Lang.Object.GetObject<Android.Graphics.Bitmap> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSavedImage", "(Ljava/lang/String;)Landroid/graphics/Bitmap;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The connector is empty because a static method cannot be overridden, so Java never needs
		/// a callback into managed code for it.
		/// </summary>
		[Register ("setUserLatitude", "(Landroid/content/Context;F)V", "")]
		public static unsafe void SetUserLatitude (Android.Content.Context p0, float p1)
		{
			if (id_setUserLatitude_Landroid_content_Context_F == IntPtr.Zero)
				id_setUserLatitude_Landroid_content_Context_F = JNIEnv.GetStaticMethodID (class_ref, "setUserLatitude", "(Landroid/content/Context;F)V");
			// The arguments must stay in the order given by the signature, with the Context first
			// and the float second, or the call would not match the Java method.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallStaticVoidMethod (class_ref, id_setUserLatitude_Landroid_content_Context_F, __args);
		}

		[Register ("setUserLongitude", "(Landroid/content/Context;F)V", "")]
		public static unsafe void SetUserLongitude (Android.Content.Context p0, float p1)
		{
			// Works the same way as SetUserLatitude but calls the Java setUserLongitude with its
			// own cached method ID.
			if (id_setUserLongitude_Landroid_content_Context_F == IntPtr.Zero)
				id_setUserLongitude_Landroid_content_Context_F = JNIEnv.GetStaticMethodID (class_ref, "setUserLongitude", "(Landroid/content/Context;F)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallStaticVoidMethod (class_ref, id_setUserLongitude_Landroid_content_Context_F, __args);
		}
	}
}
