/*
 * Makes a Java view class and its nested listener interface usable from C# over JNI. Calls from C#
 * go through the properties and methods of GlowPadView. Each one looks up a Java method ID on
 * first use, caches it, and then calls into Java. Calls from Java into a managed subclass arrive
 * at the static n_ methods, which are reached through the handler getters named in each Register
 * attribute. The five listener callbacks are offered as C# events that share one weakly held
 * IOnTriggerListenerImplementor: it is installed on the Java view when a handler is added and
 * cleared with null once no handlers remain. IOnTriggerListenerInvoker works in the other
 * direction, letting C# call a Java object that implements the listener, while the four EventArgs
 * classes carry each callback's View and int.
 */
using System;
using Android.Runtime;

namespace Sdk.Adenda.Glowpad
{
	// Metadata.xml XPath class reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']"
	[global::Android.Runtime.Register ("sdk/adenda/glowpad/GlowPadView", DoNotGenerateAcw=true)]
	public class GlowPadView : global::Android.Views.View {

		/// <summary>
		/// Holds the JNI class reference filled in by the first read of class_ref. The 'new'
		/// modifier hides the inherited field of the same name, so this type keeps its own Java
		/// class rather than View's.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// FindClass writes the found class into java_class_handle through the ref parameter, so
		/// the lookup by name only happens while that field is still zero; later reads reuse the
		/// stored handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/glowpad/GlowPadView", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType decide how each wrapper below reaches Java. An instance
		/// whose runtime type is exactly GlowPadView takes the virtual JNI call; a managed subclass
		/// takes a non-virtual call on this Java class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every wrapper. A C# subclass makes the two differ, which
		/// selects the CallNonvirtual path, so Java runs this class's own implementation. A virtual
		/// call would dispatch back into the subclass override and could recurse without end when
		/// that override calls base.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (GlowPadView); }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer argument tells the base whether the wrapper
		/// takes over the passed JNI reference or leaves it with the caller.
		/// </summary>
		protected GlowPadView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Landroid_content_Context_;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;

		/// <summary>
		/// Holds the delegate for the Java-to-managed getter callback. The handler below builds it
		/// once and reuses it.
		/// </summary>
		static Delegate cb_getDirectionDescriptionsResourceId;
#pragma warning disable 0169
		/// <summary>
		/// Found through the name in the getter's Register attribute rather than called directly.
		/// The null check means CreateDelegate wraps n_GetDirectionDescriptionsResourceId only on
		/// the first request; later requests return the same delegate.
		/// </summary>
		static Delegate GetGetDirectionDescriptionsResourceIdHandler ()
		{
			if (cb_getDirectionDescriptionsResourceId == null)
				cb_getDirectionDescriptionsResourceId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDirectionDescriptionsResourceId);
			return cb_getDirectionDescriptionsResourceId;
		}

		/// <summary>
		/// Entry point when Java calls getDirectionDescriptionsResourceId on a managed subclass.
		/// GetObject finds the C# wrapper for native__this without taking ownership, because the
		/// reference belongs to the JNI call. Reading the virtual property then runs the subclass
		/// override, if there is one.
		/// </summary>
		static int n_GetDirectionDescriptionsResourceId (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DirectionDescriptionsResourceId;
		}
#pragma warning restore 0169

		static Delegate cb_setDirectionDescriptionsResourceId_I;
#pragma warning disable 0169
		static Delegate GetSetDirectionDescriptionsResourceId_IHandler ()
		{
			if (cb_setDirectionDescriptionsResourceId_I == null)
				cb_setDirectionDescriptionsResourceId_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDirectionDescriptionsResourceId_I);
			return cb_setDirectionDescriptionsResourceId_I;
		}

		/// <summary>
		/// Setter counterpart of n_GetDirectionDescriptionsResourceId. The int from Java is
		/// assigned to the virtual property unchanged, so a subclass setter override sees exactly
		/// what Java passed.
		/// </summary>
		static void n_SetDirectionDescriptionsResourceId_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DirectionDescriptionsResourceId = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI method IDs for the getter and setter. Each is looked up on class_ref on first
		/// use; IntPtr.Zero means it has not been looked up yet.
		/// </summary>
		static IntPtr id_getDirectionDescriptionsResourceId;
		static IntPtr id_setDirectionDescriptionsResourceId_I;
		/// <summary>
		/// Reads and writes an int kept on the Java side through getDirectionDescriptionsResourceId
		/// and setDirectionDescriptionsResourceId. Nothing is stored in C#, so every access crosses
		/// into Java.
		/// </summary>
		public virtual unsafe int DirectionDescriptionsResourceId {
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='getDirectionDescriptionsResourceId' and count(parameter)=0]"
			[Register ("getDirectionDescriptionsResourceId", "()I", "GetGetDirectionDescriptionsResourceIdHandler")]
			get {
				// The cached ID serves only the virtual branch. The non-virtual branch below looks
				// the method up on ThresholdClass again on every call.
				if (id_getDirectionDescriptionsResourceId == IntPtr.Zero)
					id_getDirectionDescriptionsResourceId = JNIEnv.GetMethodID (class_ref, "getDirectionDescriptionsResourceId", "()I");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (Handle, id_getDirectionDescriptionsResourceId);
					else
						return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDirectionDescriptionsResourceId", "()I"));
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='setDirectionDescriptionsResourceId' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setDirectionDescriptionsResourceId", "(I)V", "GetSetDirectionDescriptionsResourceId_IHandler")]
			set {
				if (id_setDirectionDescriptionsResourceId_I == IntPtr.Zero)
					id_setDirectionDescriptionsResourceId_I = JNIEnv.GetMethodID (class_ref, "setDirectionDescriptionsResourceId", "(I)V");
				try {
					// One-slot argument array on the stack, holding the int in the JValue layout
					// JNI expects. It only has to live for this synchronous call.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_setDirectionDescriptionsResourceId_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDirectionDescriptionsResourceId", "(I)V"), __args);
				} finally {
				}
			}
		}

		static Delegate cb_isShowTargetsOnIdle;
#pragma warning disable 0169
		static Delegate GetIsShowTargetsOnIdleHandler ()
		{
			if (cb_isShowTargetsOnIdle == null)
				cb_isShowTargetsOnIdle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsShowTargetsOnIdle);
			return cb_isShowTargetsOnIdle;
		}

		/// <summary>
		/// Runs when Java calls isShowTargetsOnIdle on a managed subclass. It returns whatever the
		/// virtual ShowTargetsOnIdle getter yields.
		/// </summary>
		static bool n_IsShowTargetsOnIdle (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ShowTargetsOnIdle;
		}
#pragma warning restore 0169

		static Delegate cb_setShowTargetsOnIdle_Z;
#pragma warning disable 0169
		static Delegate GetSetShowTargetsOnIdle_ZHandler ()
		{
			if (cb_setShowTargetsOnIdle_Z == null)
				cb_setShowTargetsOnIdle_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetShowTargetsOnIdle_Z);
			return cb_setShowTargetsOnIdle_Z;
		}

		/// <summary>
		/// Hands Java's boolean to the virtual ShowTargetsOnIdle setter, so an override in a
		/// subclass runs instead of this class's Java call.
		/// </summary>
		static void n_SetShowTargetsOnIdle_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowTargetsOnIdle = p0;
		}
#pragma warning restore 0169

		static IntPtr id_isShowTargetsOnIdle;
		static IntPtr id_setShowTargetsOnIdle_Z;
		/// <summary>
		/// A boolean view setting kept in Java. Get maps to isShowTargetsOnIdle and set maps to
		/// setShowTargetsOnIdle, with the same cache-then-dispatch steps as
		/// DirectionDescriptionsResourceId.
		/// </summary>
		public virtual unsafe bool ShowTargetsOnIdle {
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='isShowTargetsOnIdle' and count(parameter)=0]"
			[Register ("isShowTargetsOnIdle", "()Z", "GetIsShowTargetsOnIdleHandler")]
			get {
				if (id_isShowTargetsOnIdle == IntPtr.Zero)
					id_isShowTargetsOnIdle = JNIEnv.GetMethodID (class_ref, "isShowTargetsOnIdle", "()Z");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (Handle, id_isShowTargetsOnIdle);
					else
						return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isShowTargetsOnIdle", "()Z"));
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='setShowTargetsOnIdle' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setShowTargetsOnIdle", "(Z)V", "GetSetShowTargetsOnIdle_ZHandler")]
			set {
				if (id_setShowTargetsOnIdle_Z == IntPtr.Zero)
					id_setShowTargetsOnIdle_Z = JNIEnv.GetMethodID (class_ref, "setShowTargetsOnIdle", "(Z)V");
				try {
					// new JValue(value) packs the C# bool as the JNI boolean that the (Z)V
					// signature expects.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_setShowTargetsOnIdle_Z, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setShowTargetsOnIdle", "(Z)V"), __args);
				} finally {
				}
			}
		}

		static Delegate cb_getTargetDescriptionsResourceId;
#pragma warning disable 0169
		static Delegate GetGetTargetDescriptionsResourceIdHandler ()
		{
			if (cb_getTargetDescriptionsResourceId == null)
				cb_getTargetDescriptionsResourceId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTargetDescriptionsResourceId);
			return cb_getTargetDescriptionsResourceId;
		}

		/// <summary>
		/// Java-to-managed getter for TargetDescriptionsResourceId. It follows the same
		/// lookup-then-virtual-read steps as n_GetDirectionDescriptionsResourceId.
		/// </summary>
		static int n_GetTargetDescriptionsResourceId (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TargetDescriptionsResourceId;
		}
#pragma warning restore 0169

		static Delegate cb_setTargetDescriptionsResourceId_I;
#pragma warning disable 0169
		static Delegate GetSetTargetDescriptionsResourceId_IHandler ()
		{
			if (cb_setTargetDescriptionsResourceId_I == null)
				cb_setTargetDescriptionsResourceId_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTargetDescriptionsResourceId_I);
			return cb_setTargetDescriptionsResourceId_I;
		}

		static void n_SetTargetDescriptionsResourceId_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TargetDescriptionsResourceId = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getTargetDescriptionsResourceId;
		static IntPtr id_setTargetDescriptionsResourceId_I;
		/// <summary>
		/// An int resource ID held by the Java view. It is bridged like
		/// DirectionDescriptionsResourceId, with both get and set going to Java on every access.
		/// </summary>
		public virtual unsafe int TargetDescriptionsResourceId {
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='getTargetDescriptionsResourceId' and count(parameter)=0]"
			[Register ("getTargetDescriptionsResourceId", "()I", "GetGetTargetDescriptionsResourceIdHandler")]
			get {
				if (id_getTargetDescriptionsResourceId == IntPtr.Zero)
					id_getTargetDescriptionsResourceId = JNIEnv.GetMethodID (class_ref, "getTargetDescriptionsResourceId", "()I");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (Handle, id_getTargetDescriptionsResourceId);
					else
						return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTargetDescriptionsResourceId", "()I"));
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='setTargetDescriptionsResourceId' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTargetDescriptionsResourceId", "(I)V", "GetSetTargetDescriptionsResourceId_IHandler")]
			set {
				if (id_setTargetDescriptionsResourceId_I == IntPtr.Zero)
					id_setTargetDescriptionsResourceId_I = JNIEnv.GetMethodID (class_ref, "setTargetDescriptionsResourceId", "(I)V");
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_setTargetDescriptionsResourceId_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTargetDescriptionsResourceId", "(I)V"), __args);
				} finally {
				}
			}
		}

		static Delegate cb_getTargetResourceId;
#pragma warning disable 0169
		static Delegate GetGetTargetResourceIdHandler ()
		{
			if (cb_getTargetResourceId == null)
				cb_getTargetResourceId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTargetResourceId);
			return cb_getTargetResourceId;
		}

		/// <summary>
		/// The only callback for TargetResourceId, since the property below has a getter and no
		/// setter.
		/// </summary>
		static int n_GetTargetResourceId (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TargetResourceId;
		}
#pragma warning restore 0169

		static IntPtr id_getTargetResourceId;
		/// <summary>
		/// Read-only in C#: only getTargetResourceId is bound, so there is one method ID and one
		/// callback handler for this property.
		/// </summary>
		public virtual unsafe int TargetResourceId {
			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='getTargetResourceId' and count(parameter)=0]"
			[Register ("getTargetResourceId", "()I", "GetGetTargetResourceIdHandler")]
			get {
				if (id_getTargetResourceId == IntPtr.Zero)
					id_getTargetResourceId = JNIEnv.GetMethodID (class_ref, "getTargetResourceId", "()I");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (Handle, id_getTargetResourceId);
					else
						return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTargetResourceId", "()I"));
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='getResourceIdForTarget' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getResourceIdForTarget", "(I)I", "GetGetResourceIdForTarget_IHandler")]
		public virtual unsafe int GetResourceIdForTarget (int index)
		{
			// The method ID is cached on first use. index is then passed through as the single int
			// argument, and Java's int is returned untouched; nothing here checks its range.
			if (id_getResourceIdForTarget_I == IntPtr.Zero)
				id_getResourceIdForTarget_I = JNIEnv.GetMethodID (class_ref, "getResourceIdForTarget", "(I)I");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (index);

				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getResourceIdForTarget_I, __args);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getResourceIdForTarget", "(I)I"), __args);
			} finally {
			}
		}

		static Delegate cb_getResourceIdForTarget_I;
#pragma warning disable 0169
		/// <summary>
		/// Handler for Java calls of getResourceIdForTarget on a managed subclass. The Func
		/// signature adds the int index after the two JNI pointers and returns an int.
		/// </summary>
		static Delegate GetGetResourceIdForTarget_IHandler ()
		{
			if (cb_getResourceIdForTarget_I == null)
				cb_getResourceIdForTarget_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_GetResourceIdForTarget_I);
			return cb_getResourceIdForTarget_I;
		}

		static int n_GetResourceIdForTarget_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetResourceIdForTarget (index);
		}
#pragma warning restore 0169

		static IntPtr id_getResourceIdForTarget_I;

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='getTargetDescription' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getTargetDescription", "(I)Ljava/lang/String;", "GetGetTargetDescription_IHandler")]
		public virtual unsafe string GetTargetDescription (int index)
		{
			// Same lookup and dispatch as GetResourceIdForTarget, but the result is a Java string
			// reference rather than an int.
			if (id_getTargetDescription_I == IntPtr.Zero)
				id_getTargetDescription_I = JNIEnv.GetMethodID (class_ref, "getTargetDescription", "(I)Ljava/lang/String;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (index);

				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getTargetDescription_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTargetDescription", "(I)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_getTargetDescription_I;
#pragma warning disable 0169
		static Delegate GetGetTargetDescription_IHandler ()
		{
			if (cb_getTargetDescription_I == null)
				cb_getTargetDescription_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetTargetDescription_I);
			return cb_getTargetDescription_I;
		}

		static IntPtr n_GetTargetDescription_I (IntPtr jnienv, IntPtr native__this, int index)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString turns the managed result into a new Java string reference, which becomes
			// the return value seen by the Java caller.
			return JNIEnv.NewString (__this.GetTargetDescription (index));
		}
#pragma warning restore 0169

		static IntPtr id_getTargetDescription_I;

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='getTargetPosition' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getTargetPosition", "(I)I", "GetGetTargetPosition_IHandler")]
		public virtual unsafe int GetTargetPosition (int resid)
		{
			// Forwards resid as the one int argument and returns Java's int result unchanged;
			// nothing is checked or mapped on the C# side.
			if (id_getTargetPosition_I == IntPtr.Zero)
				id_getTargetPosition_I = JNIEnv.GetMethodID (class_ref, "getTargetPosition", "(I)I");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (resid);

				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getTargetPosition_I, __args);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTargetPosition", "(I)I"), __args);
			} finally {
			}
		}

		static Delegate cb_getTargetPosition_I;
#pragma warning disable 0169
		static Delegate GetGetTargetPosition_IHandler ()
		{
			if (cb_getTargetPosition_I == null)
				cb_getTargetPosition_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_GetTargetPosition_I);
			return cb_getTargetPosition_I;
		}

		static int n_GetTargetPosition_I (IntPtr jnienv, IntPtr native__this, int resid)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetTargetPosition (resid);
		}
#pragma warning restore 0169

		static IntPtr id_getTargetPosition_I;

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='ping' and count(parameter)=0]"
		[Register ("ping", "()V", "GetPingHandler")]
		public virtual unsafe void Ping ()
		{
			// A call with no arguments and no result: whatever it does happens inside the Java
			// view.
			if (id_ping == IntPtr.Zero)
				id_ping = JNIEnv.GetMethodID (class_ref, "ping", "()V");
			try {

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_ping);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "ping", "()V"));
			} finally {
			}
		}

		static Delegate cb_ping;
#pragma warning disable 0169
		static Delegate GetPingHandler ()
		{
			if (cb_ping == null)
				cb_ping = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Ping);
			return cb_ping;
		}

		/// <summary>
		/// Lets a managed subclass override Ping; Java's ping call is routed to the virtual Ping
		/// here.
		/// </summary>
		static void n_Ping (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Ping ();
		}
#pragma warning restore 0169

		static IntPtr id_ping;

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='replaceTargetDrawablesIfPresent' and count(parameter)=3 and parameter[1][@type='android.content.ComponentName'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int']]"
		[Register ("replaceTargetDrawablesIfPresent", "(Landroid/content/ComponentName;Ljava/lang/String;I)Z", "GetReplaceTargetDrawablesIfPresent_Landroid_content_ComponentName_Ljava_lang_String_IHandler")]
		public virtual unsafe bool ReplaceTargetDrawablesIfPresent (global::Android.Content.ComponentName component, string name, int replacementResourceId)
		{
			if (id_replaceTargetDrawablesIfPresent_Landroid_content_ComponentName_Ljava_lang_String_I == IntPtr.Zero)
				id_replaceTargetDrawablesIfPresent_Landroid_content_ComponentName_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "replaceTargetDrawablesIfPresent", "(Landroid/content/ComponentName;Ljava/lang/String;I)Z");
			// name is copied into a new Java string before the try, so the finally block can
			// always delete that local reference, whether the call returns or throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JValue* __args = stackalloc JValue [3];
				// The three slots follow the signature order ComponentName, String, int. component
				// goes in by its Java reference; the wrapper itself is not copied.
				__args [0] = new JValue (component);
				__args [1] = new JValue (native_name);
				__args [2] = new JValue (replacementResourceId);
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_replaceTargetDrawablesIfPresent_Landroid_content_ComponentName_Ljava_lang_String_I, __args);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "replaceTargetDrawablesIfPresent", "(Landroid/content/ComponentName;Ljava/lang/String;I)Z"), __args);
			} finally {
				// JNI local references come from a limited per-frame table. Deleting this one
				// keeps repeated calls from a long-lived native frame from filling that table.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		static Delegate cb_replaceTargetDrawablesIfPresent_Landroid_content_ComponentName_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetReplaceTargetDrawablesIfPresent_Landroid_content_ComponentName_Ljava_lang_String_IHandler ()
		{
			if (cb_replaceTargetDrawablesIfPresent_Landroid_content_ComponentName_Ljava_lang_String_I == null)
				cb_replaceTargetDrawablesIfPresent_Landroid_content_ComponentName_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, int, bool>) n_ReplaceTargetDrawablesIfPresent_Landroid_content_ComponentName_Ljava_lang_String_I);
			return cb_replaceTargetDrawablesIfPresent_Landroid_content_ComponentName_Ljava_lang_String_I;
		}

		/// <summary>
		/// Java-to-managed path for this method. Both object arguments are wrapped with
		/// DoNotTransfer because Java still owns them, and the string is copied into a managed
		/// string before the virtual method runs.
		/// </summary>
		static bool n_ReplaceTargetDrawablesIfPresent_Landroid_content_ComponentName_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_component, IntPtr native_name, int replacementResourceId)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.ComponentName component = global::Java.Lang.Object.GetObject<global::Android.Content.ComponentName> (native_component, JniHandleOwnership.DoNotTransfer);
			string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			return __this.ReplaceTargetDrawablesIfPresent (component, name, replacementResourceId);
		}
#pragma warning restore 0169

		static IntPtr id_replaceTargetDrawablesIfPresent_Landroid_content_ComponentName_Ljava_lang_String_I;

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='reset' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("reset", "(Z)V", "GetReset_ZHandler")]
		public virtual unsafe void Reset (bool animate)
		{
			// animate is passed straight to Java's reset(boolean). Any animation or state reset
			// happens on the Java side.
			if (id_reset_Z == IntPtr.Zero)
				id_reset_Z = JNIEnv.GetMethodID (class_ref, "reset", "(Z)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (animate);

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_reset_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "reset", "(Z)V"), __args);
			} finally {
			}
		}

		static Delegate cb_reset_Z;
#pragma warning disable 0169
		static Delegate GetReset_ZHandler ()
		{
			if (cb_reset_Z == null)
				cb_reset_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_Reset_Z);
			return cb_reset_Z;
		}

		static void n_Reset_Z (IntPtr jnienv, IntPtr native__this, bool animate)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Reset (animate);
		}
#pragma warning restore 0169

		static IntPtr id_reset_Z;

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='resumeAnimations' and count(parameter)=0]"
		[Register ("resumeAnimations", "()V", "GetResumeAnimationsHandler")]
		public virtual unsafe void ResumeAnimations ()
		{
			// Paired by name with SuspendAnimations. Both are bare void calls into Java, so any
			// animation state they change lives in the Java view.
			if (id_resumeAnimations == IntPtr.Zero)
				id_resumeAnimations = JNIEnv.GetMethodID (class_ref, "resumeAnimations", "()V");
			try {

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_resumeAnimations);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "resumeAnimations", "()V"));
			} finally {
			}
		}

		static Delegate cb_resumeAnimations;
#pragma warning disable 0169
		static Delegate GetResumeAnimationsHandler ()
		{
			if (cb_resumeAnimations == null)
				cb_resumeAnimations = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ResumeAnimations);
			return cb_resumeAnimations;
		}

		static void n_ResumeAnimations (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResumeAnimations ();
		}
#pragma warning restore 0169

		static IntPtr id_resumeAnimations;

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='setEnableTarget' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[Register ("setEnableTarget", "(IZ)V", "GetSetEnableTarget_IZHandler")]
		public virtual unsafe void SetEnableTarget (int resid, bool enabled)
		{
			// Two-slot argument array: resid first, then enabled. This matches the (IZ)V order,
			// and the slots must stay in that order to fit the signature.
			if (id_setEnableTarget_IZ == IntPtr.Zero)
				id_setEnableTarget_IZ = JNIEnv.GetMethodID (class_ref, "setEnableTarget", "(IZ)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (resid);
				__args [1] = new JValue (enabled);

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setEnableTarget_IZ, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEnableTarget", "(IZ)V"), __args);
			} finally {
			}
		}

		static Delegate cb_setEnableTarget_IZ;
#pragma warning disable 0169
		static Delegate GetSetEnableTarget_IZHandler ()
		{
			if (cb_setEnableTarget_IZ == null)
				cb_setEnableTarget_IZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, bool>) n_SetEnableTarget_IZ);
			return cb_setEnableTarget_IZ;
		}

		static void n_SetEnableTarget_IZ (IntPtr jnienv, IntPtr native__this, int resid, bool enabled)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetEnableTarget (resid, enabled);
		}
#pragma warning restore 0169

		static IntPtr id_setEnableTarget_IZ;

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='setHandleResources' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int']]"
		[Register ("setHandleResources", "(Landroid/content/Context;I)V", "GetSetHandleResources_Landroid_content_Context_IHandler")]
		public virtual unsafe void SetHandleResources (global::Android.Content.Context context, int resourceId)
		{
			// context is passed by its Java reference together with the int resource ID. No
			// resource is read on the C# side.
			if (id_setHandleResources_Landroid_content_Context_I == IntPtr.Zero)
				id_setHandleResources_Landroid_content_Context_I = JNIEnv.GetMethodID (class_ref, "setHandleResources", "(Landroid/content/Context;I)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (context);
				__args [1] = new JValue (resourceId);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setHandleResources_Landroid_content_Context_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHandleResources", "(Landroid/content/Context;I)V"), __args);
			} finally {
			}
		}

		static Delegate cb_setHandleResources_Landroid_content_Context_I;
#pragma warning disable 0169
		static Delegate GetSetHandleResources_Landroid_content_Context_IHandler ()
		{
			if (cb_setHandleResources_Landroid_content_Context_I == null)
				cb_setHandleResources_Landroid_content_Context_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_SetHandleResources_Landroid_content_Context_I);
			return cb_setHandleResources_Landroid_content_Context_I;
		}

		static void n_SetHandleResources_Landroid_content_Context_I (IntPtr jnienv, IntPtr native__this, IntPtr native_context, int resourceId)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			__this.SetHandleResources (context, resourceId);
		}
#pragma warning restore 0169

		static IntPtr id_setHandleResources_Landroid_content_Context_I;

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='setOnTriggerListener' and count(parameter)=1 and parameter[1][@type='sdk.adenda.glowpad.GlowPadView.OnTriggerListener']]"
		[Register ("setOnTriggerListener", "(Lsdk/adenda/glowpad/GlowPadView$OnTriggerListener;)V", "GetSetOnTriggerListener_Lsdk_adenda_glowpad_GlowPadView_OnTriggerListener_Handler")]
		public virtual unsafe void SetOnTriggerListener (global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener listener)
		{
			// Installs listener on the Java view through its Java reference. The C# events below
			// call this same method with their shared implementor or with null, so a direct call
			// and the events both go through the same Java setter.
			if (id_setOnTriggerListener_Lsdk_adenda_glowpad_GlowPadView_OnTriggerListener_ == IntPtr.Zero)
				id_setOnTriggerListener_Lsdk_adenda_glowpad_GlowPadView_OnTriggerListener_ = JNIEnv.GetMethodID (class_ref, "setOnTriggerListener", "(Lsdk/adenda/glowpad/GlowPadView$OnTriggerListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (listener);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setOnTriggerListener_Lsdk_adenda_glowpad_GlowPadView_OnTriggerListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnTriggerListener", "(Lsdk/adenda/glowpad/GlowPadView$OnTriggerListener;)V"), __args);
			} finally {
			}
		}

		static Delegate cb_setOnTriggerListener_Lsdk_adenda_glowpad_GlowPadView_OnTriggerListener_;
#pragma warning disable 0169
		static Delegate GetSetOnTriggerListener_Lsdk_adenda_glowpad_GlowPadView_OnTriggerListener_Handler ()
		{
			if (cb_setOnTriggerListener_Lsdk_adenda_glowpad_GlowPadView_OnTriggerListener_ == null)
				cb_setOnTriggerListener_Lsdk_adenda_glowpad_GlowPadView_OnTriggerListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnTriggerListener_Lsdk_adenda_glowpad_GlowPadView_OnTriggerListener_);
			return cb_setOnTriggerListener_Lsdk_adenda_glowpad_GlowPadView_OnTriggerListener_;
		}

		static void n_SetOnTriggerListener_Lsdk_adenda_glowpad_GlowPadView_OnTriggerListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetObject returns the managed listener behind native_listener. For a plain Java
			// listener, it returns the IOnTriggerListenerInvoker named on the interface's Register
			// attribute.
			global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener listener = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.SetOnTriggerListener (listener);
		}
#pragma warning restore 0169

		static IntPtr id_setOnTriggerListener_Lsdk_adenda_glowpad_GlowPadView_OnTriggerListener_;

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='setTargetResources' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setTargetResources", "(I)V", "GetSetTargetResources_IHandler")]
		public virtual unsafe void SetTargetResources (int resid)
		{
			// resid is passed unchanged to setTargetResources(int). Loading the referenced
			// resource is left to Java.
			if (id_setTargetResources_I == IntPtr.Zero)
				id_setTargetResources_I = JNIEnv.GetMethodID (class_ref, "setTargetResources", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (resid);

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setTargetResources_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTargetResources", "(I)V"), __args);
			} finally {
			}
		}

		static Delegate cb_setTargetResources_I;
#pragma warning disable 0169
		static Delegate GetSetTargetResources_IHandler ()
		{
			if (cb_setTargetResources_I == null)
				cb_setTargetResources_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTargetResources_I);
			return cb_setTargetResources_I;
		}

		static void n_SetTargetResources_I (IntPtr jnienv, IntPtr native__this, int resid)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetTargetResources (resid);
		}
#pragma warning restore 0169

		static IntPtr id_setTargetResources_I;

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='setVibrateEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setVibrateEnabled", "(Z)V", "GetSetVibrateEnabled_ZHandler")]
		public virtual unsafe void SetVibrateEnabled (bool enabled)
		{
			// Passes the flag to setVibrateEnabled(boolean); no C# copy of the flag is kept.
			if (id_setVibrateEnabled_Z == IntPtr.Zero)
				id_setVibrateEnabled_Z = JNIEnv.GetMethodID (class_ref, "setVibrateEnabled", "(Z)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (enabled);

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setVibrateEnabled_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setVibrateEnabled", "(Z)V"), __args);
			} finally {
			}
		}

		static Delegate cb_setVibrateEnabled_Z;
#pragma warning disable 0169
		static Delegate GetSetVibrateEnabled_ZHandler ()
		{
			if (cb_setVibrateEnabled_Z == null)
				cb_setVibrateEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetVibrateEnabled_Z);
			return cb_setVibrateEnabled_Z;
		}

		static void n_SetVibrateEnabled_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetVibrateEnabled (enabled);
		}
#pragma warning restore 0169

		static IntPtr id_setVibrateEnabled_Z;

		// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView']/method[@name='suspendAnimations' and count(parameter)=0]"
		[Register ("suspendAnimations", "()V", "GetSuspendAnimationsHandler")]
		public virtual unsafe void SuspendAnimations ()
		{
			// Counterpart of ResumeAnimations, using the same bare void dispatch.
			if (id_suspendAnimations == IntPtr.Zero)
				id_suspendAnimations = JNIEnv.GetMethodID (class_ref, "suspendAnimations", "()V");
			try {

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_suspendAnimations);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "suspendAnimations", "()V"));
			} finally {
			}
		}

		static Delegate cb_suspendAnimations;
#pragma warning disable 0169
		static Delegate GetSuspendAnimationsHandler ()
		{
			if (cb_suspendAnimations == null)
				cb_suspendAnimations = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SuspendAnimations);
			return cb_suspendAnimations;
		}

		static void n_SuspendAnimations (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Glowpad.GlowPadView __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SuspendAnimations ();
		}
#pragma warning restore 0169

		static IntPtr id_suspendAnimations;

		/// <summary>
		/// Weak reference to the one IOnTriggerListenerImplementor shared by all five events below.
		/// Because it is weak, this field alone does not keep the implementor alive; the add paths
		/// create a new one whenever it holds none.
		/// </summary>
		WeakReference weak_implementor_SetOnTriggerListener;

		/// <summary>
		/// Adding a handler reuses the implementor held in weak_implementor_SetOnTriggerListener.
		/// When there is none, it creates one with __CreateIOnTriggerListenerImplementor and hands
		/// it to SetOnTriggerListener. It then attaches value to OnFinishFinalAnimationHandler.
		/// </summary>
		public event global::System.EventHandler FinishFinalAnimation {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener, global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor>(
						ref weak_implementor_SetOnTriggerListener,
						__CreateIOnTriggerListenerImplementor,
						SetOnTriggerListener,
						(__h) => __h.OnFinishFinalAnimationHandler += value);
			}
			// Detaches value. When __IsEmpty then reports every handler field null,
			// SetOnTriggerListener(null) clears the Java listener, so callbacks stop once nobody
			// subscribes.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener, global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor>(
						ref weak_implementor_SetOnTriggerListener,
						global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor.__IsEmpty,
						v => SetOnTriggerListener (null),
						(__h) => __h.OnFinishFinalAnimationHandler -= value);
			}
		}

		/// <summary>
		/// Uses the same shared implementor as FinishFinalAnimation. Subscribing to any of the five
		/// events installs it, and it stays installed until all five have no handlers. Handlers
		/// receive a GrabbedEventArgs built from the onGrabbed arguments.
		/// </summary>
		public event global::System.EventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.GrabbedEventArgs> Grabbed {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener, global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor>(
						ref weak_implementor_SetOnTriggerListener,
						__CreateIOnTriggerListenerImplementor,
						SetOnTriggerListener,
						(__h) => __h.OnGrabbedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener, global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor>(
						ref weak_implementor_SetOnTriggerListener,
						global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor.__IsEmpty,
						v => SetOnTriggerListener (null),
						(__h) => __h.OnGrabbedHandler -= value);
			}
		}

		/// <summary>
		/// Raised from onGrabbedStateChange through the shared implementor; handlers receive the
		/// View and int inside a GrabbedStateChangeEventArgs.
		/// </summary>
		public event global::System.EventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.GrabbedStateChangeEventArgs> GrabbedStateChange {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener, global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor>(
						ref weak_implementor_SetOnTriggerListener,
						__CreateIOnTriggerListenerImplementor,
						SetOnTriggerListener,
						(__h) => __h.OnGrabbedStateChangeHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener, global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor>(
						ref weak_implementor_SetOnTriggerListener,
						global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor.__IsEmpty,
						v => SetOnTriggerListener (null),
						(__h) => __h.OnGrabbedStateChangeHandler -= value);
			}
		}

		/// <summary>
		/// Raised from onReleased through the shared implementor. Removing the last Released
		/// handler clears the Java listener only if the other four events are empty too.
		/// </summary>
		public event global::System.EventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.ReleasedEventArgs> Released {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener, global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor>(
						ref weak_implementor_SetOnTriggerListener,
						__CreateIOnTriggerListenerImplementor,
						SetOnTriggerListener,
						(__h) => __h.OnReleasedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener, global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor>(
						ref weak_implementor_SetOnTriggerListener,
						global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor.__IsEmpty,
						v => SetOnTriggerListener (null),
						(__h) => __h.OnReleasedHandler -= value);
			}
		}

		/// <summary>
		/// Raised from onTrigger with a TriggerEventArgs. Its add and remove follow the same
		/// shared-implementor rules as the other four events.
		/// </summary>
		public event global::System.EventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.TriggerEventArgs> Trigger {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener, global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor>(
						ref weak_implementor_SetOnTriggerListener,
						__CreateIOnTriggerListenerImplementor,
						SetOnTriggerListener,
						(__h) => __h.OnTriggerHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener, global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor>(
						ref weak_implementor_SetOnTriggerListener,
						global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor.__IsEmpty,
						v => SetOnTriggerListener (null),
						(__h) => __h.OnTriggerHandler -= value);
			}
		}

		/// <summary>
		/// Factory passed to the event helpers. It passes this view as sender, so every raised
		/// event reports the GlowPadView as its source.
		/// </summary>
		private global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor __CreateIOnTriggerListenerImplementor ()
		{
			return new global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListenerImplementor (this);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView.OnTriggerListener']"
		[global::Android.Runtime.Register ("sdk/adenda/glowpad/GlowPadView$OnTriggerListener", DoNotGenerateAcw=true)]
		public abstract class OnTriggerListener : global::Java.Lang.Object {
			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView.OnTriggerListener']/field[@name='CENTER_HANDLE']"
			[Register ("CENTER_HANDLE")]
			public const int CenterHandle = 1;
			// Metadata.xml XPath field reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView.OnTriggerListener']/field[@name='NO_HANDLE']"
			[Register ("NO_HANDLE")]
			public const int NoHandle = 0;
			/// <summary>
			/// The internal constructor stops code outside this assembly from subclassing; the type
			/// is used for its two constants.
			/// </summary>
			internal OnTriggerListener () {}
		}

		/// <summary>
		/// Kept under its old name. The private constructor blocks creating or subclassing it, so
		/// it only serves as a way to reach the inherited constants.
		/// </summary>
		[global::System.Obsolete ("Use the 'OnTriggerListener' type. This type will be removed in a future release.")]
		[global::Android.Runtime.Register ("sdk/adenda/glowpad/GlowPadView$OnTriggerListener", DoNotGenerateAcw=true)]
		public abstract class OnTriggerListenerConsts : GlowPadView.OnTriggerListener {
			private OnTriggerListenerConsts () {}
		}

		/// <summary>
		/// Managed view of a Java object that implements the listener interface, used when such an
		/// object reaches C# without a managed implementation. Each interface method becomes a JNI
		/// call on the wrapped handle.
		/// </summary>
		[global::Android.Runtime.Register ("sdk/adenda/glowpad/GlowPadView$OnTriggerListener", DoNotGenerateAcw=true)]
		internal class IOnTriggerListenerInvoker : global::Java.Lang.Object, IOnTriggerListener {

			/// <summary>
			/// Global reference to the wrapped object's own runtime class, so method IDs resolve
			/// against the concrete implementation. Inside this type it hides the outer class_ref
			/// property, which names GlowPadView.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// The static 'new' hides the inherited GetObject so that callers get the result typed
			/// as the interface.
			/// </summary>
			public static new IOnTriggerListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IOnTriggerListener> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor takes the handle. An object that is not a listener
			/// fails with an InvalidCastException naming its actual Java class, instead of being
			/// wrapped.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "sdk.adenda.glowpad.GlowPadView.OnTriggerListener"));
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference and zeroes the field before base disposal, so a
			/// second Dispose finds zero and skips the delete.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnTriggerListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is valid only in the current JNI
				// frame. Promoting it to a global reference and freeing the local one lets
				// class_ref outlive this constructor.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// The interface class, looked up once when this type is first initialized; Validate
			/// checks every wrapped handle against it.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("sdk/adenda/glowpad/GlowPadView$OnTriggerListener");

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				// Always equal to GetType() for this internal sealed-in-practice type, but the
				// invoker's methods call JNI directly and do not consult it.
				get { return typeof (IOnTriggerListenerInvoker); }
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='sdk.adenda.glowpad']/class[@name='GlowPadView.OnTriggerListener']/method[@name='onFinishFinalAnimation' and count(parameter)=0]"
			public unsafe void OnFinishFinalAnimation ()
			{
				// Method IDs here are instance fields, so each invoker looks them up once on its
				// own class_ref. There is no non-virtual branch because the call must reach the
				// Java implementation.
				if (id_onFinishFinalAnimation == IntPtr.Zero)
					id_onFinishFinalAnimation = JNIEnv.GetMethodID (class_ref, "onFinishFinalAnimation", "()V");
				JNIEnv.CallVoidMethod  (Handle, id_onFinishFinalAnimation);
			}

#pragma warning disable 0169
			/// <summary>
			/// Named in the connector string on IOnTriggerListener.OnFinishFinalAnimation. It
			/// supplies the delegate Java uses when a managed type implements the interface.
			/// </summary>
			static Delegate GetOnFinishFinalAnimationHandler ()
			{
				if (cb_onFinishFinalAnimation == null)
					cb_onFinishFinalAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnFinishFinalAnimation);
				return cb_onFinishFinalAnimation;
			}

			/// <summary>
			/// Runs when Java calls onFinishFinalAnimation on a managed implementor such as
			/// IOnTriggerListenerImplementor. GetObject finds the C# object behind native__this,
			/// and the call goes to its method.
			/// </summary>
			static void n_OnFinishFinalAnimation (IntPtr jnienv, IntPtr native__this)
			{
				global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnFinishFinalAnimation ();
			}
#pragma warning restore 0169

			static Delegate cb_onFinishFinalAnimation;
#pragma warning disable 0169
			static Delegate GetOnGrabbed_Landroid_view_View_IHandler ()
			{
				if (cb_onGrabbed_Landroid_view_View_I == null)
					cb_onGrabbed_Landroid_view_View_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnGrabbed_Landroid_view_View_I);
				return cb_onGrabbed_Landroid_view_View_I;
			}

			static void n_OnGrabbed_Landroid_view_View_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				// Java keeps ownership of both references, so the listener and the View are
				// wrapped with DoNotTransfer; the int goes through unchanged.
				global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.View p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnGrabbed (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Managed-to-Java direction: the View's reference and the int are packed into a
			/// two-slot array in signature order, then onGrabbed is called on the wrapped object.
			/// </summary>
			public unsafe void OnGrabbed (global::Android.Views.View p0, int p1)
			{
				if (id_onGrabbed_Landroid_view_View_I == IntPtr.Zero)
					id_onGrabbed_Landroid_view_View_I = JNIEnv.GetMethodID (class_ref, "onGrabbed", "(Landroid/view/View;I)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_onGrabbed_Landroid_view_View_I, __args);
			}

			static Delegate cb_onGrabbed_Landroid_view_View_I;

			static Delegate cb_onGrabbedStateChange_Landroid_view_View_I;
#pragma warning disable 0169
			static Delegate GetOnGrabbedStateChange_Landroid_view_View_IHandler ()
			{
				if (cb_onGrabbedStateChange_Landroid_view_View_I == null)
					cb_onGrabbedStateChange_Landroid_view_View_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnGrabbedStateChange_Landroid_view_View_I);
				return cb_onGrabbedStateChange_Landroid_view_View_I;
			}

			/// <summary>
			/// Same unwrapping as n_OnGrabbed_Landroid_view_View_I, routed to OnGrabbedStateChange
			/// instead.
			/// </summary>
			static void n_OnGrabbedStateChange_Landroid_view_View_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.View p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnGrabbedStateChange (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Packs the arguments the same way as OnGrabbed and calls onGrabbedStateChange on the
			/// wrapped Java listener.
			/// </summary>
			public unsafe void OnGrabbedStateChange (global::Android.Views.View p0, int p1)
			{
				if (id_onGrabbedStateChange_Landroid_view_View_I == IntPtr.Zero)
					id_onGrabbedStateChange_Landroid_view_View_I = JNIEnv.GetMethodID (class_ref, "onGrabbedStateChange", "(Landroid/view/View;I)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_onGrabbedStateChange_Landroid_view_View_I, __args);
			}

			static Delegate cb_onReleased_Landroid_view_View_I;
#pragma warning disable 0169
			static Delegate GetOnReleased_Landroid_view_View_IHandler ()
			{
				if (cb_onReleased_Landroid_view_View_I == null)
					cb_onReleased_Landroid_view_View_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnReleased_Landroid_view_View_I);
				return cb_onReleased_Landroid_view_View_I;
			}

			/// <summary>
			/// Unwraps the listener and View without taking ownership, then calls OnReleased, which
			/// for IOnTriggerListenerImplementor raises the Released event.
			/// </summary>
			static void n_OnReleased_Landroid_view_View_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.View p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnReleased (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Sends the View reference and int to the Java listener's onReleased.
			/// </summary>
			public unsafe void OnReleased (global::Android.Views.View p0, int p1)
			{
				if (id_onReleased_Landroid_view_View_I == IntPtr.Zero)
					id_onReleased_Landroid_view_View_I = JNIEnv.GetMethodID (class_ref, "onReleased", "(Landroid/view/View;I)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_onReleased_Landroid_view_View_I, __args);
			}

			static Delegate cb_onTrigger_Landroid_view_View_I;
#pragma warning disable 0169
			static Delegate GetOnTrigger_Landroid_view_View_IHandler ()
			{
				if (cb_onTrigger_Landroid_view_View_I == null)
					cb_onTrigger_Landroid_view_View_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnTrigger_Landroid_view_View_I);
				return cb_onTrigger_Landroid_view_View_I;
			}

			/// <summary>
			/// Java's onTrigger lands here for managed implementors; for the view's shared
			/// implementor it ends in the Trigger event.
			/// </summary>
			static void n_OnTrigger_Landroid_view_View_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Glowpad.GlowPadView.IOnTriggerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.View p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnTrigger (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Last of the four two-argument forwards; argument order and packing match OnGrabbed.
			/// </summary>
			public unsafe void OnTrigger (global::Android.Views.View p0, int p1)
			{
				if (id_onTrigger_Landroid_view_View_I == IntPtr.Zero)
					id_onTrigger_Landroid_view_View_I = JNIEnv.GetMethodID (class_ref, "onTrigger", "(Landroid/view/View;I)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_onTrigger_Landroid_view_View_I, __args);
			}

			/// <summary>
			/// Per-instance cache of method IDs; each stays zero until its matching method first
			/// runs on this invoker.
			/// </summary>
			IntPtr id_onFinishFinalAnimation;
			IntPtr id_onGrabbed_Landroid_view_View_I;
			IntPtr id_onGrabbedStateChange_Landroid_view_View_I;
			IntPtr id_onReleased_Landroid_view_View_I;
			IntPtr id_onTrigger_Landroid_view_View_I;
		}

		/// <summary>
		/// Immutable carrier for the two onGrabbed arguments, created fresh for each callback. P0
		/// is the View and P1 the int, both exactly as Java passed them.
		/// </summary>
		public class GrabbedEventArgs : global::System.EventArgs {

			public GrabbedEventArgs (global::Android.Views.View p0, int p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			global::Android.Views.View p0;
			public global::Android.Views.View P0 {
				get { return p0; }
			}

			int p1;
			public int P1 {
				get { return p1; }
			}
		}

		/// <summary>
		/// Carries the onGrabbedStateChange View and int unchanged for GrabbedStateChange handlers.
		/// </summary>
		public class GrabbedStateChangeEventArgs : global::System.EventArgs {

			public GrabbedStateChangeEventArgs (global::Android.Views.View p0, int p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			global::Android.Views.View p0;
			public global::Android.Views.View P0 {
				get { return p0; }
			}

			int p1;
			public int P1 {
				get { return p1; }
			}
		}

		/// <summary>
		/// Carries the onReleased View and int unchanged for Released handlers.
		/// </summary>
		public class ReleasedEventArgs : global::System.EventArgs {

			public ReleasedEventArgs (global::Android.Views.View p0, int p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			global::Android.Views.View p0;
			public global::Android.Views.View P0 {
				get { return p0; }
			}

			int p1;
			public int P1 {
				get { return p1; }
			}
		}

		/// <summary>
		/// Carries the onTrigger View and int unchanged for Trigger handlers.
		/// </summary>
		public class TriggerEventArgs : global::System.EventArgs {

			public TriggerEventArgs (global::Android.Views.View p0, int p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			global::Android.Views.View p0;
			public global::Android.Views.View P0 {
				get { return p0; }
			}

			int p1;
			public int P1 {
				get { return p1; }
			}
		}

		/// <summary>
		/// A Java peer with its own Java class name. It gives the view a Java object to hold as its
		/// listener, while the callbacks run C# delegates.
		/// </summary>
		[global::Android.Runtime.Register ("mono/sdk/adenda/glowpad/GlowPadView_OnTriggerListenerImplementor")]
		internal sealed class IOnTriggerListenerImplementor : global::Java.Lang.Object, IOnTriggerListener {

			/// <summary>
			/// Passed as sender to every handler; __CreateIOnTriggerListenerImplementor sets it to
			/// the GlowPadView.
			/// </summary>
			object sender;

			/// <summary>
			/// StartCreateInstance makes the Java object and returns a local reference, which the
			/// base takes over. FinishCreateInstance then runs the Java no-argument constructor, so
			/// Handle is valid before sender is stored.
			/// </summary>
			public IOnTriggerListenerImplementor (object sender) : 
				base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/sdk/adenda/glowpad/GlowPadView_OnTriggerListenerImplementor", "()V"), 
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}

			/// <summary>
			/// These are public delegate fields rather than events, so the add and remove lambdas
			/// in GlowPadView can combine and strip delegates on them directly.
			/// </summary>
			public EventHandler OnFinishFinalAnimationHandler;
			public void OnFinishFinalAnimation ()
			{
				// Copying the delegate to a local before the null check means a handler removed on
				// another thread between the check and the call cannot leave a null to invoke.
				var __h = OnFinishFinalAnimationHandler;
				if (__h != null)
					__h (sender, new EventArgs ());
			}

			public EventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.GrabbedEventArgs> OnGrabbedHandler;
			public void OnGrabbed (global::Android.Views.View p0, int p1)
			{
				// A new GrabbedEventArgs is built on each call, and only when at least one handler
				// is attached.
				var __h = OnGrabbedHandler;
				if (__h != null)
					__h (sender, new global::Sdk.Adenda.Glowpad.GlowPadView.GrabbedEventArgs (p0, p1));
			}

			public EventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.GrabbedStateChangeEventArgs> OnGrabbedStateChangeHandler;
			public void OnGrabbedStateChange (global::Android.Views.View p0, int p1)
			{
				// Same copy-then-check pattern; no GrabbedStateChangeEventArgs is allocated when
				// nobody listens.
				var __h = OnGrabbedStateChangeHandler;
				if (__h != null)
					__h (sender, new global::Sdk.Adenda.Glowpad.GlowPadView.GrabbedStateChangeEventArgs (p0, p1));
			}

			public EventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.ReleasedEventArgs> OnReleasedHandler;
			public void OnReleased (global::Android.Views.View p0, int p1)
			{
				// Wraps the onReleased arguments for Released handlers, using the same local copy
				// to avoid a race with removal.
				var __h = OnReleasedHandler;
				if (__h != null)
					__h (sender, new global::Sdk.Adenda.Glowpad.GlowPadView.ReleasedEventArgs (p0, p1));
			}

			public EventHandler<global::Sdk.Adenda.Glowpad.GlowPadView.TriggerEventArgs> OnTriggerHandler;
			public void OnTrigger (global::Android.Views.View p0, int p1)
			{
				// Wraps the onTrigger arguments for Trigger handlers, using the same local copy to
				// avoid a race with removal.
				var __h = OnTriggerHandler;
				if (__h != null)
					__h (sender, new global::Sdk.Adenda.Glowpad.GlowPadView.TriggerEventArgs (p0, p1));
			}

			internal static bool __IsEmpty (IOnTriggerListenerImplementor value)
			{
				// True only when all five delegate fields are null. For example, removing the last
				// Grabbed handler while a Trigger handler remains returns false, so the Java
				// listener stays installed.
				return value.OnFinishFinalAnimationHandler == null && value.OnGrabbedHandler == null && value.OnGrabbedStateChangeHandler == null && value.OnReleasedHandler == null && value.OnTriggerHandler == null;
			}
		}

		/// <summary>
		/// The third Register value names IOnTriggerListenerInvoker as the wrapper built when a
		/// Java object arrives typed as this interface.
		/// </summary>
		[global::Android.Runtime.Register ("sdk/adenda/glowpad/GlowPadView$OnTriggerListener", "", "Sdk.Adenda.Glowpad.GlowPadView/IOnTriggerListenerInvoker")]
		public interface IOnTriggerListener : IJavaObject {

			/// <summary>
			/// The connector string names the handler method, the invoker type and the
			/// Adenda.Android assembly. All three must match for managed implementations to
			/// receive onFinishFinalAnimation.
			/// </summary>
			[global::Android.Runtime.Register ("onFinishFinalAnimation", "()V", "GetOnFinishFinalAnimationHandler:Sdk.Adenda.Glowpad.GlowPadView/IOnTriggerListenerInvoker, Adenda.Android")]
			void OnFinishFinalAnimation ();

			[global::Android.Runtime.Register ("onGrabbed", "(Landroid/view/View;I)V", "GetOnGrabbed_Landroid_view_View_IHandler:Sdk.Adenda.Glowpad.GlowPadView/IOnTriggerListenerInvoker, Adenda.Android")]
			void OnGrabbed (global::Android.Views.View p0, int p1);

			[global::Android.Runtime.Register ("onGrabbedStateChange", "(Landroid/view/View;I)V", "GetOnGrabbedStateChange_Landroid_view_View_IHandler:Sdk.Adenda.Glowpad.GlowPadView/IOnTriggerListenerInvoker, Adenda.Android")]
			void OnGrabbedStateChange (global::Android.Views.View p0, int p1);

			[global::Android.Runtime.Register ("onReleased", "(Landroid/view/View;I)V", "GetOnReleased_Landroid_view_View_IHandler:Sdk.Adenda.Glowpad.GlowPadView/IOnTriggerListenerInvoker, Adenda.Android")]
			void OnReleased (global::Android.Views.View p0, int p1);

			[global::Android.Runtime.Register ("onTrigger", "(Landroid/view/View;I)V", "GetOnTrigger_Landroid_view_View_IHandler:Sdk.Adenda.Glowpad.GlowPadView/IOnTriggerListenerInvoker, Adenda.Android")]
			void OnTrigger (global::Android.Views.View p0, int p1);
		}
	}
}
