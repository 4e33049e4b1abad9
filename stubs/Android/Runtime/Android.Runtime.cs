// Stand-in for Xamarin.Android's JNI layer (Android.Runtime): there is no Java VM here. Calls into
// Java are accepted and return defaults; a new instance gets a made-up handle, and the strings and
// streams handed across keep theirs until they are read back.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.Runtime
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
	}

	[AttributeUsage (AttributeTargets.All, AllowMultiple = false)]
	public class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name)
		{
			Name = name;
		}

		public RegisterAttribute (string name, string signature, string connector)
			: this (name)
		{
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; set; }
		public string Signature { get; set; }
		public string Connector { get; set; }
		public bool DoNotGenerateAcw { get; set; }
	}

	[AttributeUsage (AttributeTargets.Assembly)]
	public class ResourceDesignerAttribute : Attribute
	{
		public ResourceDesignerAttribute (string fullName)
		{
			FullName = fullName;
		}

		public string FullName { get; set; }
		public bool IsApplication { get; set; }
	}

	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public class GeneratedEnumAttribute : Attribute
	{
	}

	public struct JValue
	{
		readonly long value;

		public JValue (bool value) { this.value = value ? 1 : 0; }
		public JValue (int value) { this.value = value; }
		public JValue (long value) { this.value = value; }
		public JValue (float value) { this.value = BitConverter.SingleToInt32Bits (value); }
		public JValue (IntPtr value) { this.value = value.ToInt64 (); }
		public JValue (IJavaObject value) { this.value = value == null ? 0 : value.Handle.ToInt64 (); }
	}

	public static class JNINativeWrapper
	{
		public static Delegate CreateDelegate (Delegate dlg)
		{
			// Returns the delegate unchanged; Xamarin.Android wraps it so that managed exceptions
			// are passed on to Java.
			return dlg;
		}
	}

	public static class JNIEnv
	{
		static readonly Dictionary<string, IntPtr> classes = new Dictionary<string, IntPtr> ();
		static readonly Dictionary<IntPtr, object> values = new Dictionary<IntPtr, object> ();

		public static IntPtr FindClass (string classname)
		{
			lock (classes) {
				IntPtr cls;
				// Any name gets a new handle here, where JNI fails for a class it cannot find.
				if (!classes.TryGetValue (classname, out cls))
					classes [classname] = cls = Java.Lang.Object.NewHandle ();
				return cls;
			}
		}

		public static IntPtr FindClass (string classname, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass (classname);
			return cachedJniClassHandle;
		}

		public static IntPtr GetObjectClass (IntPtr jobject)
		{
			object peer = Java.Lang.Object.PeekObject (jobject);
			// The class is keyed by the peer's managed type name, such as Android.Widget.Button,
			// not by its Java name as in JNI.
			return FindClass (peer == null ? "java/lang/Object" : peer.GetType ().FullName);
		}

		public static string GetClassNameFromInstance (IntPtr jobject)
		{
			object peer = Java.Lang.Object.PeekObject (jobject);
			return peer == null ? "java.lang.Object" : peer.GetType ().FullName;
		}

		public static bool IsInstanceOf (IntPtr jobject, IntPtr jclass)
		{
			// True for any non-zero object whatever the class, where JNI checks the object's
			// class.
			return jobject != IntPtr.Zero;
		}

		// Method and field ids: any non-zero value will do, as nothing is called through them.
		public static IntPtr GetMethodID (IntPtr kls, string name, string signature) { return kls; }
		public static IntPtr GetStaticMethodID (IntPtr kls, string name, string signature) { return kls; }
		public static IntPtr GetFieldID (IntPtr kls, string name, string signature) { return kls; }
		public static IntPtr GetStaticFieldID (IntPtr kls, string name, string signature) { return kls; }

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod) {}
		public static unsafe void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) {}
		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod) { return false; }
		public static unsafe bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) { return false; }
		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod) { return 0; }
		public static unsafe int CallIntMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) { return 0; }
		public static float CallFloatMethod (IntPtr jobject, IntPtr jmethod) { return 0; }
		public static unsafe long CallLongMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) { return 0; }
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod) { return IntPtr.Zero; }
		public static unsafe IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) { return IntPtr.Zero; }
		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) {}
		public static unsafe void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) {}
		public static bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) { return false; }
		public static unsafe bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) { return false; }
		public static int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) { return 0; }
		public static unsafe int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) { return 0; }
		public static float CallNonvirtualFloatMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) { return 0; }
		public static unsafe long CallNonvirtualLongMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) { return 0; }
		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) { return IntPtr.Zero; }
		public static unsafe IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) { return IntPtr.Zero; }
		public static unsafe void CallStaticVoidMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) {}
		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod) { return IntPtr.Zero; }
		public static IntPtr GetStaticObjectField (IntPtr jclass, IntPtr jfieldID) { return IntPtr.Zero; }
		public static IntPtr GetObjectField (IntPtr jobject, IntPtr jfieldID) { return IntPtr.Zero; }
		public static int GetIntField (IntPtr jobject, IntPtr jfieldID) { return 0; }
		public static void SetField (IntPtr jobject, IntPtr jfieldID, IntPtr val) {}
		public static void SetField (IntPtr jobject, IntPtr jfieldID, int val) {}

		public static IntPtr StartCreateInstance (string jniClassName, string signature, params JValue[] parms)
		{
			return Java.Lang.Object.NewHandle ();
		}

		public static IntPtr StartCreateInstance (Type type, string signature, params JValue[] parms)
		{
			return Java.Lang.Object.NewHandle ();
		}

		public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, params JValue[] parms)
		{
			return Java.Lang.Object.NewHandle ();
		}

		public static void FinishCreateInstance (IntPtr instance, string signature, params JValue[] parms) {}
		public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] parms) {}

		/// <summary>
		/// Hands back the same handle and never frees it, whereas JNI makes a separate global
		/// reference that must be deleted.
		/// </summary>
		public static IntPtr NewGlobalRef (IntPtr jobject) { return jobject; }
		public static void DeleteGlobalRef (IntPtr jobject) {}

		public static void DeleteLocalRef (IntPtr jobject)
		{
			lock (values)
				values.Remove (jobject);
		}

		public static IntPtr ToLocalJniHandle (IJavaObject value)
		{
			return value == null ? IntPtr.Zero : value.Handle;
		}

		internal static IntPtr NewValue (object value)
		{
			if (value == null)
				return IntPtr.Zero;
			IntPtr handle = Java.Lang.Object.NewHandle ();
			lock (values)
				values [handle] = value;
			return handle;
		}

		internal static object GetValue (IntPtr handle, JniHandleOwnership transfer)
		{
			lock (values) {
				object value;
				if (!values.TryGetValue (handle, out value))
					return null;
				if (transfer != JniHandleOwnership.DoNotTransfer)
					values.Remove (handle);
				return value;
			}
		}

		public static IntPtr NewString (string text)
		{
			return NewValue (text);
		}

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			return GetValue (value, transfer) as string;
		}

		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			return GetValue (array_ptr, transfer) as Array;
		}
	}

	public static class InputStreamAdapter
	{
		public static IntPtr ToLocalJniHandle (Stream value)
		{
			return JNIEnv.NewValue (value);
		}
	}

	public static class InputStreamInvoker
	{
		public static Stream FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			return JNIEnv.GetValue (handle, transfer) as Stream;
		}
	}
}
