/*
 * Bridges the Java closed-listener callback to a C# EventHandler: a Java peer is created in the
 * constructor, and each OnPollfishClosed call, when Handler is set, passes the stored sender and a
 * fresh EventArgs to it.
 */
using System;
using Android.Runtime;

using PollFishSDK;
using PollFishSDK.Interfaces;

namespace PollFishSDK.Interfaces {
	[global::Android.Runtime.Register ("mono/com/pollfish/interfaces/PollfishClosedListenerImplementor")]
	internal sealed partial class IPollfishClosedListenerImplementor : global::Java.Lang.Object, global::PollFishSDK.Interfaces.IPollfishClosedListener {
		
		object sender;

		public IPollfishClosedListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/pollfish/interfaces/PollfishClosedListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef) 
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V"); 
			this.sender = sender;
		}

		public EventHandler Handler;
		public void OnPollfishClosed ()
		{
			// Reading Handler into a local once keeps a concurrent reset from nulling it between
			// the check and the call.
			var __h = Handler;
			if (__h != null)
				__h (this.sender, new EventArgs ());
		}

		internal static bool __IsEmpty (IPollfishClosedListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
