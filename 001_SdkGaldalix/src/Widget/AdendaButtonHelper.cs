/*
 * Exposes the Java class sdk/adenda/widget/AdendaButtonHelper and its nested
 * LockscreenLaunchCallback to C# through JNI. The outer class carries integer constants and a
 * parameterless constructor that creates the Java peer. The nested class works in both directions:
 * each member caches a Java method ID for calls from C#, and a lazily built delegate, named in its
 * Register attribute, lets Java call into a managed override. Class handles and method IDs are
 * looked up once and kept in static fields. Each call uses virtual dispatch when the object is
 * exactly the bound type, and non-virtual dispatch to the Java implementation when it is a managed
 * subclass.
 */
using System;
using System.Text;

using Android.Runtime;

namespace Sdk.Adenda.Widget {
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaButtonHelper']"
	[global::Android.Runtime.Register ("sdk/adenda/widget/AdendaButtonHelper", DoNotGenerateAcw=true)]
	public class AdendaButtonHelper : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaButtonHelper']/field[@name='ERROR_BAD_APP_ID']"
		[Register ("ERROR_BAD_APP_ID")]
		public const int ErrorBadAppId = -1;
		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaButtonHelper']/field[@name='ERROR_NO_STORAGE']"
		[Register ("ERROR_NO_STORAGE")]
		public const int ErrorNoStorage = -2;
		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaButtonHelper']/field[@name='OPTED_IN_STATE']"
		[Register ("OPTED_IN_STATE")]
		public const int OptedInState = 1;
		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaButtonHelper']/field[@name='OPTED_OUT_STATE']"
		[Register ("OPTED_OUT_STATE")]
		public const int OptedOutState = 0;
		// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaButtonHelper']/field[@name='PERMISSION_RESULTS']"
		[Register ("PERMISSION_RESULTS")]
		protected const int PermissionResults = 98;

		/// <summary>
		/// Cached JNI class reference; it stays IntPtr.Zero until class_ref is first read, and is
		/// then reused. The new modifier hides the base type's field of the same name.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// FindClass fills java_class_handle through the ref argument, so the lookup by JNI name
		/// only runs on the first access.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/widget/AdendaButtonHelper", ref java_class_handle);
			}
		}

		/// <summary>
		/// Tells the base which Java class marks where this binding ends; the virtual members
		/// compare GetType() against ThresholdType to choose between virtual and non-virtual calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AdendaButtonHelper); }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer decides whether this wrapper takes
		/// ownership of the JNI reference or leaves it with the caller.
		/// </summary>
		protected AdendaButtonHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Constructor method ID for the exact bound class, resolved on the first direct
		/// construction and shared by later ones.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaButtonHelper']/constructor[@name='AdendaButtonHelper' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AdendaButtonHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor may already have attached a Java object, in which case creating
			// another would orphan it.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A managed subclass has its own Java counterpart, so the instance is created from
				// the runtime type and signature rather than from class_ref. Java-side overrides
				// can then call back into managed code. The cached id_ctor belongs to the base
				// class only, so it is not used here.
				if (GetType () != typeof (AdendaButtonHelper)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// Resolved once; every later direct construction reuses the ID.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// StartCreateInstance allocates the Java object, and TransferLocalRef hands its
				// local reference to this wrapper. FinishCreateInstance then runs the Java
				// constructor on that same handle, so the two calls must stay in this order.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaButtonHelper.LockscreenLaunchCallback']"
		[global::Android.Runtime.Register ("sdk/adenda/widget/AdendaButtonHelper$LockscreenLaunchCallback", DoNotGenerateAcw=true)]
		public class LockscreenLaunchCallback : global::Java.Lang.Object {

			/// <summary>
			/// Separate cache from the outer class's, because the nested Java class has its own JNI
			/// name with the $ separator.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("sdk/adenda/widget/AdendaButtonHelper$LockscreenLaunchCallback", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (AdendaButtonHelper.LockscreenLaunchCallback); }
			}

			/// <summary>
			/// Used when the runtime wraps a Java callback object that was created on the Java
			/// side.
			/// </summary>
			protected LockscreenLaunchCallback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static IntPtr id_ctor;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaButtonHelper.LockscreenLaunchCallback']/constructor[@name='AdendaButtonHelper.LockscreenLaunchCallback' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe LockscreenLaunchCallback () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Follows the same steps as the outer constructor. The early return skips creation
				// when a handle already exists.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// A subclass is instantiated through its own Java type so that Java can reach
					// the overridden hooks below.
					if (GetType () != typeof (LockscreenLaunchCallback)) {
						SetHandle (
								JNIEnv.StartCreateInstance (GetType (), "()V"),
								JniHandleOwnership.TransferLocalRef);
						JNIEnv.FinishCreateInstance (Handle, "()V");
						return;
					}

					if (id_ctor == IntPtr.Zero)
						id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
					SetHandle (
							JNIEnv.StartCreateInstance (class_ref, id_ctor),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
				} finally {
				}
			}

			/// <summary>
			/// Holds the delegate that Java's getUserDob is bound to for managed subclasses. It is
			/// kept in a static field so it is built once and stays reachable.
			/// </summary>
			static Delegate cb_getUserDob;
#pragma warning disable 0169
			/// <summary>
			/// The handler's name appears in the Register attribute on UserDob's getter; the
			/// runtime calls it when binding native methods, and repeat calls return the same
			/// delegate.
			/// </summary>
			static Delegate GetGetUserDobHandler ()
			{
				if (cb_getUserDob == null)
					cb_getUserDob = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUserDob);
				return cb_getUserDob;
			}

			/// <summary>
			/// Java enters here when getUserDob runs on a managed subclass. It finds the managed
			/// peer for native__this with DoNotTransfer because the reference still belongs to the
			/// Java caller. It then reads the possibly overridden property and returns a new Java
			/// string built from it.
			/// </summary>
			static IntPtr n_GetUserDob (IntPtr jnienv, IntPtr native__this)
			{
				AdendaButtonHelper.LockscreenLaunchCallback __this = global::Java.Lang.Object.GetObject<AdendaButtonHelper.LockscreenLaunchCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.UserDob);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for the virtual call path, resolved on first use.
			/// </summary>
			static IntPtr id_getUserDob;

			// occurs in xml: native-getter/getter[@for="AdendaButtonHelper/LockscreenLaunchCallback.getUserDob()"]
			protected virtual string UserDob {
				[Register ("getUserDob", "()Ljava/lang/String;", "GetGetUserDobHandler")]
				get {
					// The ID is resolved against class_ref, the bound class, so it stays valid for
					// any subclass instance.
					if (id_getUserDob == IntPtr.Zero)
						id_getUserDob = JNIEnv.GetMethodID (class_ref, "getUserDob", "()Ljava/lang/String;");
					try {
						// For an instance of exactly this type, the virtual call reaches Java's
						// implementation. For a managed subclass, a virtual call would dispatch
						// back to the managed override, so an override that calls base would
						// recurse; the non-virtual call on ThresholdClass runs Java's own
						// getUserDob instead. That path looks up its method ID on every call.
						// TransferLocalRef lets GetString release the returned local reference
						// after converting it.
						if (GetType () == ThresholdType)
							return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getUserDob), JniHandleOwnership.TransferLocalRef);
						else
							return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getUserDob", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// Delegate backing Java's getUserGender; it follows the same lazy, once-only pattern
			/// as cb_getUserDob.
			/// </summary>
			static Delegate cb_getUserGender;
#pragma warning disable 0169
			static Delegate GetGetUserGenderHandler ()
			{
				if (cb_getUserGender == null)
					cb_getUserGender = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUserGender);
				return cb_getUserGender;
			}

			/// <summary>
			/// Forwards Java's call to the managed UserGender and converts the result into a new
			/// Java string.
			/// </summary>
			static IntPtr n_GetUserGender (IntPtr jnienv, IntPtr native__this)
			{
				AdendaButtonHelper.LockscreenLaunchCallback __this = global::Java.Lang.Object.GetObject<AdendaButtonHelper.LockscreenLaunchCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.UserGender);
			}
#pragma warning restore 0169

			static IntPtr id_getUserGender;

			// occurs in xml: native-getter/getter[@for="AdendaButtonHelper/LockscreenLaunchCallback.getUserGender()"]
			protected virtual string UserGender {
				[Register ("getUserGender", "()Ljava/lang/String;", "GetGetUserGenderHandler")]
				get {
					if (id_getUserGender == IntPtr.Zero)
						id_getUserGender = JNIEnv.GetMethodID (class_ref, "getUserGender", "()Ljava/lang/String;");
					try {
						// Uses the same dispatch choice as UserDob: virtual for the exact type,
						// and non-virtual on ThresholdClass for subclasses so base calls reach
						// Java.
						if (GetType () == ThresholdType)
							return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getUserGender), JniHandleOwnership.TransferLocalRef);
						else
							return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getUserGender", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// Delegate backing Java's getUserId, created on the first handler request.
			/// </summary>
			static Delegate cb_getUserId;
#pragma warning disable 0169
			static Delegate GetGetUserIdHandler ()
			{
				if (cb_getUserId == null)
					cb_getUserId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUserId);
				return cb_getUserId;
			}

			/// <summary>
			/// Converts the managed UserId result into a Java string for the caller.
			/// </summary>
			static IntPtr n_GetUserId (IntPtr jnienv, IntPtr native__this)
			{
				AdendaButtonHelper.LockscreenLaunchCallback __this = global::Java.Lang.Object.GetObject<AdendaButtonHelper.LockscreenLaunchCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.UserId);
			}
#pragma warning restore 0169

			static IntPtr id_getUserId;

			// occurs in xml: native-getter/getter[@for="AdendaButtonHelper/LockscreenLaunchCallback.getUserId()"]
			protected virtual string UserId {
				[Register ("getUserId", "()Ljava/lang/String;", "GetGetUserIdHandler")]
				get {
					if (id_getUserId == IntPtr.Zero)
						id_getUserId = JNIEnv.GetMethodID (class_ref, "getUserId", "()Ljava/lang/String;");
					try {
						// The exact-type check sends subclass calls straight to Java's getUserId,
						// skipping any managed override.
						if (GetType () == ThresholdType)
							return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getUserId), JniHandleOwnership.TransferLocalRef);
						else
							return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getUserId", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// The delegate type returns float, matching the ()F signature, so no string handling
			/// is needed here.
			/// </summary>
			static Delegate cb_getUserLatitude;
#pragma warning disable 0169
			static Delegate GetGetUserLatitudeHandler ()
			{
				if (cb_getUserLatitude == null)
					cb_getUserLatitude = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetUserLatitude);
				return cb_getUserLatitude;
			}

			/// <summary>
			/// Returns the managed value directly as a JNI float; no new reference is created.
			/// </summary>
			static float n_GetUserLatitude (IntPtr jnienv, IntPtr native__this)
			{
				AdendaButtonHelper.LockscreenLaunchCallback __this = global::Java.Lang.Object.GetObject<AdendaButtonHelper.LockscreenLaunchCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.UserLatitude;
			}
#pragma warning restore 0169

			static IntPtr id_getUserLatitude;

			// occurs in xml: native-getter/getter[@for="AdendaButtonHelper/LockscreenLaunchCallback.getUserLatitude()"]
			protected virtual float UserLatitude {
				[Register ("getUserLatitude", "()F", "GetGetUserLatitudeHandler")]
				get {
					if (id_getUserLatitude == IntPtr.Zero)
						id_getUserLatitude = JNIEnv.GetMethodID (class_ref, "getUserLatitude", "()F");
					try {
						// The float comes back by value, so no local reference needs to be
						// released, unlike the string getters.
						if (GetType () == ThresholdType)
							return JNIEnv.CallFloatMethod  (Handle, id_getUserLatitude);
						else
							return JNIEnv.CallNonvirtualFloatMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getUserLatitude", "()F"));
					} finally {
					}
				}
			}

			/// <summary>
			/// Delegate backing Java's getUserLongitude, typed to return float to match its ()F
			/// signature.
			/// </summary>
			static Delegate cb_getUserLongitude;
#pragma warning disable 0169
			static Delegate GetGetUserLongitudeHandler ()
			{
				if (cb_getUserLongitude == null)
					cb_getUserLongitude = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetUserLongitude);
				return cb_getUserLongitude;
			}

			/// <summary>
			/// Returns the value of UserLongitude on the managed peer unchanged.
			/// </summary>
			static float n_GetUserLongitude (IntPtr jnienv, IntPtr native__this)
			{
				AdendaButtonHelper.LockscreenLaunchCallback __this = global::Java.Lang.Object.GetObject<AdendaButtonHelper.LockscreenLaunchCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.UserLongitude;
			}
#pragma warning restore 0169

			static IntPtr id_getUserLongitude;

			// occurs in xml: native-getter/getter[@for="AdendaButtonHelper/LockscreenLaunchCallback.getUserLongitude()"]
			protected virtual float UserLongitude {
				[Register ("getUserLongitude", "()F", "GetGetUserLongitudeHandler")]
				get {
					if (id_getUserLongitude == IntPtr.Zero)
						id_getUserLongitude = JNIEnv.GetMethodID (class_ref, "getUserLongitude", "()F");
					try {
						// The dispatch choice is the same as for UserLatitude; the non-virtual
						// branch resolves the ID on ThresholdClass each time.
						if (GetType () == ThresholdType)
							return JNIEnv.CallFloatMethod  (Handle, id_getUserLongitude);
						else
							return JNIEnv.CallNonvirtualFloatMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getUserLongitude", "()F"));
					} finally {
					}
				}
			}

			/// <summary>
			/// Delegate for Java's void onPostStartLockscreen; the Action type matches ()V, so
			/// there is no return value.
			/// </summary>
			static Delegate cb_onPostStartLockscreen;
#pragma warning disable 0169
			static Delegate GetOnPostStartLockscreenHandler ()
			{
				if (cb_onPostStartLockscreen == null)
					cb_onPostStartLockscreen = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnPostStartLockscreen);
				return cb_onPostStartLockscreen;
			}

			/// <summary>
			/// Invoked from Java; runs the managed OnPostStartLockscreen, which may be overridden,
			/// on the peer of native__this.
			/// </summary>
			static void n_OnPostStartLockscreen (IntPtr jnienv, IntPtr native__this)
			{
				AdendaButtonHelper.LockscreenLaunchCallback __this = global::Java.Lang.Object.GetObject<AdendaButtonHelper.LockscreenLaunchCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnPostStartLockscreen ();
			}
#pragma warning restore 0169

			static IntPtr id_onPostStartLockscreen;
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaButtonHelper.LockscreenLaunchCallback']/method[@name='onPostStartLockscreen' and count(parameter)=0]"
			[Register ("onPostStartLockscreen", "()V", "GetOnPostStartLockscreenHandler")]
			protected virtual void OnPostStartLockscreen ()
			{
				// The method ID is resolved lazily against the bound class, as in the getters.
				if (id_onPostStartLockscreen == IntPtr.Zero)
					id_onPostStartLockscreen = JNIEnv.GetMethodID (class_ref, "onPostStartLockscreen", "()V");
				try {
					// The base implementation forwards to Java. Subclasses get the non-virtual
					// call so base.OnPostStartLockscreen() does not loop back into their override.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_onPostStartLockscreen);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onPostStartLockscreen", "()V"));
				} finally {
				}
			}

			/// <summary>
			/// Delegate for Java's onPostStopLockscreen, built once on the first handler request.
			/// </summary>
			static Delegate cb_onPostStopLockscreen;
#pragma warning disable 0169
			static Delegate GetOnPostStopLockscreenHandler ()
			{
				if (cb_onPostStopLockscreen == null)
					cb_onPostStopLockscreen = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnPostStopLockscreen);
				return cb_onPostStopLockscreen;
			}

			/// <summary>
			/// Routes Java's call to the managed OnPostStopLockscreen on the resolved peer.
			/// </summary>
			static void n_OnPostStopLockscreen (IntPtr jnienv, IntPtr native__this)
			{
				AdendaButtonHelper.LockscreenLaunchCallback __this = global::Java.Lang.Object.GetObject<AdendaButtonHelper.LockscreenLaunchCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnPostStopLockscreen ();
			}
#pragma warning restore 0169

			static IntPtr id_onPostStopLockscreen;
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaButtonHelper.LockscreenLaunchCallback']/method[@name='onPostStopLockscreen' and count(parameter)=0]"
			[Register ("onPostStopLockscreen", "()V", "GetOnPostStopLockscreenHandler")]
			protected virtual void OnPostStopLockscreen ()
			{
				if (id_onPostStopLockscreen == IntPtr.Zero)
					id_onPostStopLockscreen = JNIEnv.GetMethodID (class_ref, "onPostStopLockscreen", "()V");
				try {
					// A virtual call is made only when the runtime type equals ThresholdType;
					// otherwise Java's implementation is called directly.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_onPostStopLockscreen);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onPostStopLockscreen", "()V"));
				} finally {
				}
			}

			/// <summary>
			/// Delegate for Java's onPreStartLockscreen, cached like the others.
			/// </summary>
			static Delegate cb_onPreStartLockscreen;
#pragma warning disable 0169
			static Delegate GetOnPreStartLockscreenHandler ()
			{
				if (cb_onPreStartLockscreen == null)
					cb_onPreStartLockscreen = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnPreStartLockscreen);
				return cb_onPreStartLockscreen;
			}

			/// <summary>
			/// Resolves the managed peer without taking ownership and calls its
			/// OnPreStartLockscreen.
			/// </summary>
			static void n_OnPreStartLockscreen (IntPtr jnienv, IntPtr native__this)
			{
				AdendaButtonHelper.LockscreenLaunchCallback __this = global::Java.Lang.Object.GetObject<AdendaButtonHelper.LockscreenLaunchCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnPreStartLockscreen ();
			}
#pragma warning restore 0169

			static IntPtr id_onPreStartLockscreen;
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaButtonHelper.LockscreenLaunchCallback']/method[@name='onPreStartLockscreen' and count(parameter)=0]"
			[Register ("onPreStartLockscreen", "()V", "GetOnPreStartLockscreenHandler")]
			protected virtual void OnPreStartLockscreen ()
			{
				if (id_onPreStartLockscreen == IntPtr.Zero)
					id_onPreStartLockscreen = JNIEnv.GetMethodID (class_ref, "onPreStartLockscreen", "()V");
				try {
					// This dispatch rule keeps a subclass's base call from being re-dispatched to
					// itself.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_onPreStartLockscreen);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onPreStartLockscreen", "()V"));
				} finally {
				}
			}

			/// <summary>
			/// Delegate for Java's onPreStopLockscreen, created lazily and kept alive in this
			/// field.
			/// </summary>
			static Delegate cb_onPreStopLockscreen;
#pragma warning disable 0169
			static Delegate GetOnPreStopLockscreenHandler ()
			{
				if (cb_onPreStopLockscreen == null)
					cb_onPreStopLockscreen = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnPreStopLockscreen);
				return cb_onPreStopLockscreen;
			}

			/// <summary>
			/// Runs the managed OnPreStopLockscreen for the Java object that made the call.
			/// </summary>
			static void n_OnPreStopLockscreen (IntPtr jnienv, IntPtr native__this)
			{
				AdendaButtonHelper.LockscreenLaunchCallback __this = global::Java.Lang.Object.GetObject<AdendaButtonHelper.LockscreenLaunchCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnPreStopLockscreen ();
			}
#pragma warning restore 0169

			static IntPtr id_onPreStopLockscreen;
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.widget']/class[@name='AdendaButtonHelper.LockscreenLaunchCallback']/method[@name='onPreStopLockscreen' and count(parameter)=0]"
			[Register ("onPreStopLockscreen", "()V", "GetOnPreStopLockscreenHandler")]
			protected virtual void OnPreStopLockscreen ()
			{
				// The ID is cached after the first lookup; the non-virtual branch below does not
				// use it.
				if (id_onPreStopLockscreen == IntPtr.Zero)
					id_onPreStopLockscreen = JNIEnv.GetMethodID (class_ref, "onPreStopLockscreen", "()V");
				try {
					// The same exact-type test as every other member decides between virtual and
					// non-virtual dispatch.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_onPreStopLockscreen);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onPreStopLockscreen", "()V"));
				} finally {
				}
			}
		}
	}
}
