/*
 * Adapts the Java user-not-eligible callback to a C# EventHandler: the constructor creates the
 * Java peer and keeps the sender, and OnUserNotEligible raises Handler with that sender and an
 * empty EventArgs, skipping the call when Handler is null.
 */
using System;
using Android.Runtime;

using PollFishSDK;
using PollFishSDK.Interfaces;

namespace PollFishSDK.Interfaces {
	[global::Android.Runtime.Register ("mono/com/pollfish/interfaces/PollfishUserNotEligibleListenerImplementor")]
	internal sealed partial class IPollfishUserNotEligibleListenerImplementor : global::Java.Lang.Object, global::PollFishSDK.Interfaces.IPollfishUserNotEligibleListener {
		
		object sender;

		public IPollfishUserNotEligibleListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/pollfish/interfaces/PollfishUserNotEligibleListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef) 
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V"); 
			this.sender = sender;
		}

		public EventHandler Handler;
		public void OnUserNotEligible ()
		{
			// Taking a local copy keeps a concurrent reset of Handler from turning into a null
			// invocation.
			var __h = Handler;
			if (__h != null)
				__h (this.sender, new EventArgs ());
		}

		internal static bool __IsEmpty (IPollfishUserNotEligibleListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
