/*
 * Connects the Java interface sdk.adenda.widget.AdendaUnlockInterface to managed code in both
 * directions over JNI. For each Java method, a static Get...Handler lazily creates a cached
 * delegate around an n_ method that Java can invoke. That method finds the managed implementation
 * from the JNI this-pointer, converts each argument (strings, an Intent or the CTA_STATUS object)
 * into managed form without taking ownership, and forwards the call. The instance members work the
 * other way: each resolves and caches a method ID against class_ref on first use, packs any
 * arguments into a stack-allocated JValue array and calls the Java object through Handle.
 * class_ref is created in the constructor and released in Dispose, and every call toward Java
 * depends on it.
 */
using System;
using Android.Content;
using Android.Runtime;
using Java.Interop;

namespace Sdk.Adenda.Widget
{
	// IAdendaUnlockInterface itself is declared in IAdendaUnlockInterface.cs.
	[Register("sdk/adenda/widget/AdendaUnlockInterface", DoNotGenerateAcw = true)]
	internal partial class IAdendaUnlockInterfaceInvoker : Java.Lang.Object, IAdendaUnlockInterface
	{
		/// <summary>
		/// Global reference to the wrapped object's class, created in the constructor and deleted
		/// in Dispose; every method ID lookup uses it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Each Java method has one static delegate shared by all instances and one per-instance
		/// method ID. The field names embed the Java parameter descriptors of the method they
		/// serve.
		/// </summary>
		static Delegate cb_getContentParams;
		IntPtr id_getContentParams;
		static Delegate cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_;
		IntPtr id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_;
		static Delegate cb_reportContent_Ljava_lang_String_Ljava_lang_String_Z;
		IntPtr id_reportContent_Ljava_lang_String_Ljava_lang_String_Z;
		static Delegate cb_simpleUnlock;
		IntPtr id_simpleUnlock;
		static Delegate cb_unlockAndEngage;
		IntPtr id_unlockAndEngage;
		static Delegate cb_unlockAndPerformIntent_Landroid_content_Intent_;
		IntPtr id_unlockAndPerformIntent_Landroid_content_Intent_;

		/// <summary>
		/// Validate rejects a handle whose object is not an AdendaUnlockInterface before the base
		/// constructor wraps it. The local class reference is promoted to a global one and then
		/// deleted straight away.
		/// </summary>
		public IAdendaUnlockInterfaceInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
		{
			IntPtr localRef = JNIEnv.GetObjectClass(Handle);
			class_ref = JNIEnv.NewGlobalRef(localRef);
			JNIEnv.DeleteLocalRef(localRef);
		}

		protected override IntPtr ThresholdClass
		{
			get { return class_ref; }
		}

		protected override Type ThresholdType
		{
			get { return typeof(IAdendaUnlockInterfaceInvoker); }
		}

		/// <summary>
		/// Wraps a Java handle as IAdendaUnlockInterface; transfer states whether the caller's
		/// reference is taken over.
		/// </summary>
		public static IAdendaUnlockInterface GetObject(IntPtr handle, JniHandleOwnership transfer)
		{
			return GetObject<IAdendaUnlockInterface>(handle, transfer);
		}

		static IntPtr Validate(IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
			{
				throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
					JNIEnv.GetClassNameFromInstance(handle), "sdk.adenda.widget.AdendaUnlockInterface"));
			}
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference and zeroes it, so repeated disposal does not delete
		/// it twice, and then runs base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (class_ref != IntPtr.Zero)
			{
				JNIEnv.DeleteGlobalRef(class_ref);
			}
			class_ref = IntPtr.Zero;
			base.Dispose(disposing);
		}

		static Delegate GetGetContentParamsHandler()
		{
			if (cb_getContentParams == null)
				cb_getContentParams = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetContentParams);
			return cb_getContentParams;
		}

		/// <summary>
		/// Entry point for getContentParams from Java: returns the managed ContentParams as a new
		/// local JNI reference, which the Java caller then holds.
		/// </summary>
		static IntPtr n_GetContentParams(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<IAdendaUnlockInterface>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(__this.ContentParams);
		}

		/// <summary>
		/// The returned local reference is wrapped with TransferLocalRef, so the wrapper takes
		/// ownership of it instead of leaving it in the JNI frame.
		/// </summary>
		public ContentParams ContentParams
		{
			get
			{
				if (id_getContentParams == IntPtr.Zero)
					id_getContentParams = JNIEnv.GetMethodID(class_ref, "getContentParams", "()Lsdk/adenda/widget/ContentParams;");
				return GetObject<ContentParams>(JNIEnv.CallObjectMethod(Handle, id_getContentParams), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetOnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_Handler()
		{
			if (cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ == null)
				cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_);
			return cb_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_;
		}

		/// <summary>
		/// Both the this-pointer and the status argument are references borrowed from Java, so both
		/// use DoNotTransfer. The status arrives as an object reference because CTA_STATUS is a
		/// Java reference type.
		/// </summary>
		static void n_OnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = GetObject<IAdendaUnlockInterface>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var status = GetObject<AdendaUnlockWidgetCTA_STATUS>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnCtaEnabledChanged(status);
		}

		/// <summary>
		/// The descriptor names the nested type with a dollar sign, AdendaUnlockWidget$CTA_STATUS.
		/// The status goes into a one-element JValue array on the stack.
		/// </summary>
		public unsafe void OnCtaEnabledChanged(AdendaUnlockWidgetCTA_STATUS status)
		{
			if (id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ == IntPtr.Zero)
				id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_ = JNIEnv.GetMethodID(class_ref, "onCtaEnabledChanged", "(Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;)V");
			JValue* __args = stackalloc JValue[1];
			__args[0] = new JValue(status);
			JNIEnv.CallVoidMethod(Handle, id_onCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_, __args);
		}

		static Delegate GetReportContent_Ljava_lang_String_Ljava_lang_String_ZHandler()
		{
			if (cb_reportContent_Ljava_lang_String_Ljava_lang_String_Z == null)
				cb_reportContent_Ljava_lang_String_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool>)n_ReportContent_Ljava_lang_String_Ljava_lang_String_Z);
			return cb_reportContent_Ljava_lang_String_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Reads the two string handles as borrowed references and turns them into managed strings.
		/// The boolean p2 arrives as a plain value.
		/// </summary>
		static void n_ReportContent_Ljava_lang_String_Ljava_lang_String_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
		{
			var __this = GetObject<IAdendaUnlockInterface>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
			__this.ReportContent(p0, p1, p2);
		}

		/// <summary>
		/// Creates two Java strings for the call and deletes both local references in finally, so
		/// they are freed even if the Java method throws. The three JValue slots follow the
		/// descriptor order: String, String, boolean.
		/// </summary>
		public unsafe void ReportContent(string p0, string p1, bool p2)
		{
			if (id_reportContent_Ljava_lang_String_Ljava_lang_String_Z == IntPtr.Zero)
				id_reportContent_Ljava_lang_String_Ljava_lang_String_Z = JNIEnv.GetMethodID(class_ref, "reportContent", "(Ljava/lang/String;Ljava/lang/String;Z)V");
			IntPtr native_p0 = JNIEnv.NewString(p0);
			IntPtr native_p1 = JNIEnv.NewString(p1);
			try
			{
				JValue* __args = stackalloc JValue[3];
				__args[0] = new JValue(native_p0);
				__args[1] = new JValue(native_p1);
				__args[2] = new JValue(p2);
				JNIEnv.CallVoidMethod(Handle, id_reportContent_Ljava_lang_String_Ljava_lang_String_Z, __args);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(native_p0);
				JNIEnv.DeleteLocalRef(native_p1);
			}
		}

		static Delegate GetSimpleUnlockHandler()
		{
			if (cb_simpleUnlock == null)
				cb_simpleUnlock = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_SimpleUnlock);
			return cb_simpleUnlock;
		}

		static void n_SimpleUnlock(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<IAdendaUnlockInterface>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SimpleUnlock();
		}

		/// <summary>
		/// simpleUnlock and unlockAndEngage take no arguments, so they call CallVoidMethod without
		/// a JValue array.
		/// </summary>
		public void SimpleUnlock()
		{
			if (id_simpleUnlock == IntPtr.Zero)
				id_simpleUnlock = JNIEnv.GetMethodID(class_ref, "simpleUnlock", "()V");
			JNIEnv.CallVoidMethod(Handle, id_simpleUnlock);
		}

		static Delegate GetUnlockAndEngageHandler()
		{
			if (cb_unlockAndEngage == null)
				cb_unlockAndEngage = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_UnlockAndEngage);
			return cb_unlockAndEngage;
		}

		static void n_UnlockAndEngage(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<IAdendaUnlockInterface>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UnlockAndEngage();
		}

		public void UnlockAndEngage()
		{
			if (id_unlockAndEngage == IntPtr.Zero)
				id_unlockAndEngage = JNIEnv.GetMethodID(class_ref, "unlockAndEngage", "()V");
			JNIEnv.CallVoidMethod(Handle, id_unlockAndEngage);
		}

		static Delegate GetUnlockAndPerformIntent_Landroid_content_Intent_Handler()
		{
			if (cb_unlockAndPerformIntent_Landroid_content_Intent_ == null)
				cb_unlockAndPerformIntent_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_UnlockAndPerformIntent_Landroid_content_Intent_);
			return cb_unlockAndPerformIntent_Landroid_content_Intent_;
		}

		/// <summary>
		/// Wraps the incoming Intent handle without taking ownership, then forwards it to the
		/// managed implementation.
		/// </summary>
		static void n_UnlockAndPerformIntent_Landroid_content_Intent_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = GetObject<IAdendaUnlockInterface>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var intent = GetObject<Intent>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.UnlockAndPerformIntent(intent);
		}

		/// <summary>
		/// The Intent's existing handle goes into the argument array. No new local reference is
		/// created here, so nothing has to be deleted after the call.
		/// </summary>
		public unsafe void UnlockAndPerformIntent(Intent intent)
		{
			if (id_unlockAndPerformIntent_Landroid_content_Intent_ == IntPtr.Zero)
				id_unlockAndPerformIntent_Landroid_content_Intent_ = JNIEnv.GetMethodID(class_ref, "unlockAndPerformIntent", "(Landroid/content/Intent;)V");
			JValue* __args = stackalloc JValue[1];
			__args[0] = new JValue(intent);
			JNIEnv.CallVoidMethod(Handle, id_unlockAndPerformIntent_Landroid_content_Intent_, __args);
		}

		/// <summary>
		/// The interface class, looked up once at type initialization; Validate tests every handle
		/// to be wrapped against it.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass("sdk/adenda/widget/AdendaUnlockInterface");
	}
}
