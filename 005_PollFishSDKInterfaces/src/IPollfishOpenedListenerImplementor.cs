/*
 * Turns the Java opened-listener callback into a C# event: the constructor builds the Java peer
 * and stores the sender, and OnPollfishOpened raises Handler with that sender and a new EventArgs,
 * doing nothing when Handler is null.
 */
using System;
using Android.Runtime;

using PollFishSDK;
using PollFishSDK.Interfaces;

namespace PollFishSDK.Interfaces {
	[global::Android.Runtime.Register ("mono/com/pollfish/interfaces/PollfishOpenedListenerImplementor")]
	internal sealed partial class IPollfishOpenedListenerImplementor : global::Java.Lang.Object, global::PollFishSDK.Interfaces.IPollfishOpenedListener {
		
		object sender;

		public IPollfishOpenedListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/pollfish/interfaces/PollfishOpenedListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef) 
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V"); 
			this.sender = sender;
		}

		public EventHandler Handler;
		public void OnPollfishOpened ()
		{
			// The local copy means the null check and the invocation see the same delegate even if
			// Handler is reassigned meanwhile.
			var __h = Handler;
			if (__h != null)
				__h (this.sender, new EventArgs ());
		}

		internal static bool __IsEmpty (IPollfishOpenedListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
