/*
 * Exposes the Java survey-not-available callback as a C# EventHandler: the constructor creates the
 * Java peer and records the sender, and OnPollfishSurveyNotAvailable raises Handler with that
 * sender and an empty EventArgs when a handler is attached.
 */
using System;
using Android.Runtime;

using PollFishSDK;
using PollFishSDK.Interfaces;

namespace PollFishSDK.Interfaces {
	[global::Android.Runtime.Register ("mono/com/pollfish/interfaces/PollfishSurveyNotAvailableListenerImplementor")]
	internal sealed partial class IPollfishSurveyNotAvailableListenerImplementor : global::Java.Lang.Object, global::PollFishSDK.Interfaces.IPollfishSurveyNotAvailableListener {
		
		object sender;

		/// <summary>
		/// The base call starts the Java peer with its no-argument constructor and adopts the local
		/// reference; FinishCreateInstance completes it before sender is stored.
		/// </summary>
		public IPollfishSurveyNotAvailableListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/pollfish/interfaces/PollfishSurveyNotAvailableListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef) 
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V"); 
			this.sender = sender;
		}

		public EventHandler Handler;
		public void OnPollfishSurveyNotAvailable ()
		{
			var __h = Handler;
			if (__h != null)
				__h (this.sender, new EventArgs ());
		}

		internal static bool __IsEmpty (IPollfishSurveyNotAvailableListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
