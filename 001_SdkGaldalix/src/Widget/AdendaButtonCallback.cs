/*
 * Wraps a Java object that implements sdk.adenda.widget.AdendaButtonCallback so managed code can
 * call it over JNI, and also gives Java static entry points that call back into a managed
 * implementation. Each Java member has two parts. One is a static cb_ delegate, built lazily by a
 * Get...Handler method around an n_ method, which finds the managed object from the JNI
 * this-pointer and forwards the call to it. The other is an id_ method ID that is looked up on
 * first use and then used with a JNIEnv.Call... method on Handle. The global class reference
 * class_ref is created in the constructor, is shared by every method ID lookup and by
 * ThresholdClass, and is released in Dispose. Strings cross as new Java strings toward Java and as
 * converted local references toward managed code, while floats and void calls pass straight
 * through.
 */
using System;
using Android.Runtime;

namespace Sdk.Adenda.Widget
{
	// IAdendaButtonCallback itself is declared in IAdendaButtonCallback.cs.
	[Register("sdk/adenda/widget/AdendaButtonCallback", DoNotGenerateAcw = true)]
	internal class IAdendaButtonCallbackInvoker : Java.Lang.Object, IAdendaButtonCallback
	{
		/// <summary>
		/// Global reference to the runtime class of the wrapped object. Every GetMethodID call
		/// resolves against it, so it must stay non-zero until Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// The static cb_ delegates are shared by all instances and created once, on first request.
		/// Each id_ field is a per-instance method ID that stays zero until its member is first
		/// used.
		/// </summary>
		static Delegate cb_getUserDob;
		IntPtr id_getUserDob;
		static Delegate cb_getUserGender;
		IntPtr id_getUserGender;
		static Delegate cb_getUserId;
		IntPtr id_getUserId;
		static Delegate cb_getUserLatitude;
		IntPtr id_getUserLatitude;
		static Delegate cb_getUserLongitude;
		IntPtr id_getUserLongitude;
		static Delegate cb_onPostOptIn;
		IntPtr id_onPostOptIn;
		static Delegate cb_onPostOptOut;
		IntPtr id_onPostOptOut;
		static Delegate cb_onPreOptIn;
		IntPtr id_onPreOptIn;
		static Delegate cb_onPreOptOut;
		IntPtr id_onPreOptOut;

		/// <summary>
		/// Validate runs before the base constructor takes the handle, so a Java object of the
		/// wrong type throws InvalidCastException and is never wrapped. GetObjectClass returns a
		/// local reference, which is valid only in the current JNI frame, so it is promoted to a
		/// global reference for class_ref and then deleted.
		/// </summary>
		public IAdendaButtonCallbackInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
		{
			IntPtr localRef = JNIEnv.GetObjectClass(Handle);
			class_ref = JNIEnv.NewGlobalRef(localRef);
			JNIEnv.DeleteLocalRef(localRef);
		}

		/// <summary>
		/// Returns the concrete class captured in the constructor, the same reference used for the
		/// method ID lookups.
		/// </summary>
		protected override IntPtr ThresholdClass
		{
			get { return class_ref; }
		}

		protected override Type ThresholdType
		{
			get { return typeof(IAdendaButtonCallbackInvoker); }
		}

		/// <summary>
		/// Returns the managed wrapper for a Java handle; transfer tells the runtime whether it
		/// takes over the caller's reference.
		/// </summary>
		public static IAdendaButtonCallback GetObject(IntPtr handle, JniHandleOwnership transfer)
		{
			return GetObject<IAdendaButtonCallback>(handle, transfer);
		}

		static IntPtr Validate(IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
			{
				throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
					JNIEnv.GetClassNameFromInstance(handle), "sdk.adenda.widget.AdendaButtonCallback"));
			}
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference and zeroes the field, so a second Dispose skips the
		/// delete. Base disposal runs only after that.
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

		/// <summary>
		/// Creates the JNI-callable delegate for getUserDob on the first call and returns the
		/// cached one afterwards. Its shape, (env, this) returning a handle, matches the Java
		/// ()Ljava/lang/String; method.
		/// </summary>
		static Delegate GetGetUserDobHandler()
		{
			if (cb_getUserDob == null)
				cb_getUserDob = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetUserDob);
			return cb_getUserDob;
		}

		/// <summary>
		/// Entry point for Java: finds the managed object behind native__this without taking over
		/// that reference, reads UserDob, and returns it as a new Java string.
		/// </summary>
		static IntPtr n_GetUserDob(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<IAdendaButtonCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString(__this.UserDob);
		}

		/// <summary>
		/// Calls getUserDob on the Java object. GetString receives the returned local reference
		/// with TransferLocalRef, so the reference is released after it is converted to a managed
		/// string.
		/// </summary>
		public String UserDob
		{
			get
			{
				if (id_getUserDob == IntPtr.Zero)
					id_getUserDob = JNIEnv.GetMethodID(class_ref, "getUserDob", "()Ljava/lang/String;");
				return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getUserDob), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetUserGenderHandler()
		{
			if (cb_getUserGender == null)
				cb_getUserGender = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetUserGender);
			return cb_getUserGender;
		}

		static IntPtr n_GetUserGender(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<IAdendaButtonCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString(__this.UserGender);
		}

		public String UserGender
		{
			get
			{
				if (id_getUserGender == IntPtr.Zero)
					id_getUserGender = JNIEnv.GetMethodID(class_ref, "getUserGender", "()Ljava/lang/String;");
				return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getUserGender), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetUserIdHandler()
		{
			if (cb_getUserId == null)
				cb_getUserId = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetUserId);
			return cb_getUserId;
		}

		static IntPtr n_GetUserId(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<IAdendaButtonCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString(__this.UserId);
		}

		public String UserId
		{
			get
			{
				if (id_getUserId == IntPtr.Zero)
					id_getUserId = JNIEnv.GetMethodID(class_ref, "getUserId", "()Ljava/lang/String;");
				return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_getUserId), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Follows the same pattern as the string getters, but a float result needs no reference
		/// handling, so the delegate returns the value directly.
		/// </summary>
		static Delegate GetGetUserLatitudeHandler()
		{
			if (cb_getUserLatitude == null)
				cb_getUserLatitude = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, float>)n_GetUserLatitude);
			return cb_getUserLatitude;
		}

		static float n_GetUserLatitude(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<IAdendaButtonCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.UserLatitude;
		}

		public float UserLatitude
		{
			get
			{
				// The ()F descriptor must match the Java method exactly for GetMethodID to find
				// it, and it pairs with CallFloatMethod below.
				if (id_getUserLatitude == IntPtr.Zero)
					id_getUserLatitude = JNIEnv.GetMethodID(class_ref, "getUserLatitude", "()F");
				return JNIEnv.CallFloatMethod(Handle, id_getUserLatitude);
			}
		}

		static Delegate GetGetUserLongitudeHandler()
		{
			if (cb_getUserLongitude == null)
				cb_getUserLongitude = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, float>)n_GetUserLongitude);
			return cb_getUserLongitude;
		}

		static float n_GetUserLongitude(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<IAdendaButtonCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.UserLongitude;
		}

		public float UserLongitude
		{
			get
			{
				if (id_getUserLongitude == IntPtr.Zero)
					id_getUserLongitude = JNIEnv.GetMethodID(class_ref, "getUserLongitude", "()F");
				return JNIEnv.CallFloatMethod(Handle, id_getUserLongitude);
			}
		}

		/// <summary>
		/// Void callbacks use Action&lt;IntPtr, IntPtr&gt; because nothing is returned to Java.
		/// </summary>
		static Delegate GetOnPostOptInHandler()
		{
			if (cb_onPostOptIn == null)
				cb_onPostOptIn = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_OnPostOptIn);
			return cb_onPostOptIn;
		}

		static void n_OnPostOptIn(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<IAdendaButtonCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnPostOptIn();
		}

		public void OnPostOptIn()
		{
			// The ID is looked up only while the field is zero and is reused on later calls.
			// OnPostOptOut, OnPreOptIn and OnPreOptOut each follow the same shape with their own
			// cached ID.
			if (id_onPostOptIn == IntPtr.Zero)
				id_onPostOptIn = JNIEnv.GetMethodID(class_ref, "onPostOptIn", "()V");
			JNIEnv.CallVoidMethod(Handle, id_onPostOptIn);
		}

		static Delegate GetOnPostOptOutHandler()
		{
			if (cb_onPostOptOut == null)
				cb_onPostOptOut = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_OnPostOptOut);
			return cb_onPostOptOut;
		}

		static void n_OnPostOptOut(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<IAdendaButtonCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnPostOptOut();
		}

		public void OnPostOptOut()
		{
			if (id_onPostOptOut == IntPtr.Zero)
				id_onPostOptOut = JNIEnv.GetMethodID(class_ref, "onPostOptOut", "()V");
			JNIEnv.CallVoidMethod(Handle, id_onPostOptOut);
		}

		static Delegate GetOnPreOptInHandler()
		{
			if (cb_onPreOptIn == null)
				cb_onPreOptIn = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_OnPreOptIn);
			return cb_onPreOptIn;
		}

		static void n_OnPreOptIn(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<IAdendaButtonCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnPreOptIn();
		}

		public void OnPreOptIn()
		{
			if (id_onPreOptIn == IntPtr.Zero)
				id_onPreOptIn = JNIEnv.GetMethodID(class_ref, "onPreOptIn", "()V");
			JNIEnv.CallVoidMethod(Handle, id_onPreOptIn);
		}

		static Delegate GetOnPreOptOutHandler()
		{
			if (cb_onPreOptOut == null)
				cb_onPreOptOut = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_OnPreOptOut);
			return cb_onPreOptOut;
		}

		static void n_OnPreOptOut(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<IAdendaButtonCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnPreOptOut();
		}

		public void OnPreOptOut()
		{
			if (id_onPreOptOut == IntPtr.Zero)
				id_onPreOptOut = JNIEnv.GetMethodID(class_ref, "onPreOptOut", "()V");
			JNIEnv.CallVoidMethod(Handle, id_onPreOptOut);
		}

		/// <summary>
		/// The Java interface class itself, found once when the type is initialized. Validate
		/// checks every incoming handle against it, and it is separate from the per-instance
		/// class_ref.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass("sdk/adenda/widget/AdendaButtonCallback");
	}
}
