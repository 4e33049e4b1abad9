/*
 * Wraps a Java list adapter derived from BaseAdapter so that .NET code can call its count, item,
 * item ID, view and opt-in-change members, and so that managed subclasses can override them. Each
 * member pairs a static n_ handler, which Java calls to reach a managed override, with a .NET
 * method. That method resolves a static method ID once, then calls the Java method virtually or
 * nonvirtually depending on whether the runtime type is this class or a managed subclass. Returned
 * Java objects are wrapped with ownership of the local reference, and values handed back to Java
 * are turned into new local references.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Sdk.Adenda.Widget {
	[global::Android.Runtime.Register ("sdk/adenda/widget/OptedInListAdapter", DoNotGenerateAcw=true)]
	public partial class OptedInListAdapter : global::Android.Widget.BaseAdapter {
		internal static IntPtr java_class_handle;
		/// <summary>
		/// The class handle is found on first use and kept in java_class_handle; ThresholdClass
		/// returns it, so nonvirtual calls target this Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("sdk/adenda/widget/OptedInListAdapter", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (OptedInListAdapter); }
		}

		/// <summary>
		/// Used to wrap an existing Java adapter; the transfer mode decides whether the wrapper
		/// takes over the incoming reference.
		/// </summary>
		protected OptedInListAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_getCount;
#pragma warning disable 0169
		static Delegate GetGetCountHandler ()
		{
			if (cb_getCount == null)
				cb_getCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetCount);
			return cb_getCount;
		}

		/// <summary>
		/// Entry point when Java calls getCount on an object whose managed type overrides Count;
		/// the peer lookup leaves the handle with Java.
		/// </summary>
		static int n_GetCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.OptedInListAdapter __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.OptedInListAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Count;
		}
#pragma warning restore 0169

		/// <summary>
		/// Static, unlike the per-instance IDs in the interface invokers, because it is resolved
		/// against this fixed class rather than against each object's runtime class.
		/// </summary>
		static IntPtr id_getCount;
		public override int Count {
			[global::Android.Runtime.Register ("getCount", "()I", "GetGetCountHandler")]
			get {
				if (id_getCount == IntPtr.Zero)
					id_getCount = JNIEnv.GetMethodID (class_ref, "getCount", "()I");
				try {

					// When the object is exactly an OptedInListAdapter, the ordinary virtual call
					// is enough. For a managed subclass, GetType() differs from ThresholdType, and
					// a virtual Java call could be routed back into that subclass's override and
					// recurse. The nonvirtual call pins the Java implementation on ThresholdClass
					// instead; that branch looks up its method ID on every call.
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (Handle, id_getCount);
					else
						return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCount", "()I"));
				} finally {
				}
			}
		}

		static Delegate cb_getOptInChanges;
#pragma warning disable 0169
		static Delegate GetGetOptInChangesHandler ()
		{
			if (cb_getOptInChanges == null)
				cb_getOptInChanges = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOptInChanges);
			return cb_getOptInChanges;
		}

		static IntPtr n_GetOptInChanges (IntPtr jnienv, IntPtr native__this)
		{
			global::Sdk.Adenda.Widget.OptedInListAdapter __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.OptedInListAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a new local reference to the set returned by the managed
			// property.
			return JNIEnv.ToLocalJniHandle (__this.OptInChanges);
		}
#pragma warning restore 0169

		static IntPtr id_getOptInChanges;
		/// <summary>
		/// Virtual so subclasses can replace it; "()Ljava/util/HashSet;" means the Java method
		/// takes nothing and returns a java.util.HashSet.
		/// </summary>
		public virtual unsafe global::Java.Util.HashSet OptInChanges {
			[global::Android.Runtime.Register ("getOptInChanges", "()Ljava/util/HashSet;", "GetGetOptInChangesHandler")]
			get {
				if (id_getOptInChanges == IntPtr.Zero)
					id_getOptInChanges = JNIEnv.GetMethodID (class_ref, "getOptInChanges", "()Ljava/util/HashSet;");
				try {

					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Java.Util.HashSet> (JNIEnv.CallObjectMethod (Handle, id_getOptInChanges), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Java.Util.HashSet> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOptInChanges", "()Ljava/util/HashSet;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getItem_I;
#pragma warning disable 0169
		static Delegate GetGetItem_IHandler ()
		{
			if (cb_getItem_I == null)
				cb_getItem_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetItem_I);
			return cb_getItem_I;
		}

		static IntPtr n_GetItem_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Sdk.Adenda.Widget.OptedInListAdapter __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.OptedInListAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed item goes back to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.GetItem (p0));
		}
#pragma warning restore 0169

		static IntPtr id_getItem_I;
		[Register ("getItem", "(I)Ljava/lang/Object;", "GetGetItem_IHandler")]
		public override unsafe global::Java.Lang.Object GetItem (int p0)
		{
			if (id_getItem_I == IntPtr.Zero)
				id_getItem_I = JNIEnv.GetMethodID (class_ref, "getItem", "(I)Ljava/lang/Object;");
			try {
				JValue* __args = stackalloc JValue [1];
				// The position is packed into the single JValue argument that matches the "(I)"
				// part of the descriptor.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_getItem_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getItem", "(I)Ljava/lang/Object;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_getItemId_I;
#pragma warning disable 0169
		static Delegate GetGetItemId_IHandler ()
		{
			if (cb_getItemId_I == null)
				cb_getItemId_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, long>) n_GetItemId_I);
			return cb_getItemId_I;
		}

		static long n_GetItemId_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Sdk.Adenda.Widget.OptedInListAdapter __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.OptedInListAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed override's long ID directly; a primitive needs no reference
			// handling.
			return __this.GetItemId (p0);
		}
#pragma warning restore 0169

		static IntPtr id_getItemId_I;
		[Register ("getItemId", "(I)J", "GetGetItemId_IHandler")]
		public override unsafe long GetItemId (int p0)
		{
			if (id_getItemId_I == IntPtr.Zero)
				id_getItemId_I = JNIEnv.GetMethodID (class_ref, "getItemId", "(I)J");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same choice between virtual and nonvirtual calls as in Count, here for a method
				// returning a Java long.
				if (GetType () == ThresholdType)
					return JNIEnv.CallLongMethod (Handle, id_getItemId_I, __args);
				else
					return JNIEnv.CallNonvirtualLongMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getItemId", "(I)J"), __args);
			} finally {
			}
		}

		static Delegate cb_getView_ILandroid_view_View_Landroid_view_ViewGroup_;
#pragma warning disable 0169
		static Delegate GetGetView_ILandroid_view_View_Landroid_view_ViewGroup_Handler ()
		{
			if (cb_getView_ILandroid_view_View_Landroid_view_ViewGroup_ == null)
				cb_getView_ILandroid_view_View_Landroid_view_ViewGroup_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr, IntPtr>) n_GetView_ILandroid_view_View_Landroid_view_ViewGroup_);
			return cb_getView_ILandroid_view_View_Landroid_view_ViewGroup_;
		}

		static IntPtr n_GetView_ILandroid_view_View_Landroid_view_ViewGroup_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Sdk.Adenda.Widget.OptedInListAdapter __this = global::Java.Lang.Object.GetObject<global::Sdk.Adenda.Widget.OptedInListAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The view to reuse and the parent group arrive as handles owned by Java and are
			// wrapped without transfer before the managed GetView runs.
			global::Android.Views.View p1 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.ViewGroup p2 = global::Java.Lang.Object.GetObject<global::Android.Views.ViewGroup> (native_p2, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetView (p0, p1, p2));
		}
#pragma warning restore 0169

		static IntPtr id_getView_ILandroid_view_View_Landroid_view_ViewGroup_;
		[Register ("getView", "(ILandroid/view/View;Landroid/view/ViewGroup;)Landroid/view/View;", "GetGetView_ILandroid_view_View_Landroid_view_ViewGroup_Handler")]
		public override unsafe global::Android.Views.View GetView (int p0, global::Android.Views.View p1, global::Android.Views.ViewGroup p2)
		{
			if (id_getView_ILandroid_view_View_Landroid_view_ViewGroup_ == IntPtr.Zero)
				id_getView_ILandroid_view_View_Landroid_view_ViewGroup_ = JNIEnv.GetMethodID (class_ref, "getView", "(ILandroid/view/View;Landroid/view/ViewGroup;)Landroid/view/View;");
			try {
				// Three arguments in descriptor order: the position, the view to reuse and the
				// parent group.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallObjectMethod (Handle, id_getView_ILandroid_view_View_Landroid_view_ViewGroup_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getView", "(ILandroid/view/View;Landroid/view/ViewGroup;)Landroid/view/View;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
