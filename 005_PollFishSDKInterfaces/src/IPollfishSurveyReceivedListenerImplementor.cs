/*
 * Delivers the Java survey-received callback to C#: when the Java peer built by the constructor
 * calls OnPollfishSurveyReceived with a boolean and an int, those values are packed into
 * PollfishSurveyReceivedEventArgs and passed to Handler along with the stored sender. With no
 * handler attached the call is ignored.
 */
using System;
using Android.Runtime;

using PollFishSDK;
using PollFishSDK.Interfaces;

namespace PollFishSDK.Interfaces
{
    /// <summary>
    /// Read-only holder for the callback's boolean and int, fixed at construction and exposed as P0
    /// and P1.
    /// </summary>
    public class PollfishSurveyReceivedEventArgs : EventArgs
    {
        bool p0;
        public bool P0 { get { return p0; } }
        int p1;
        public int P1 { get { return p1; } }

        public PollfishSurveyReceivedEventArgs(bool p0, int p1)
        {
            this.p0 = p0;
            this.p1 = p1;
        }
    }
}


namespace PollFishSDK.Interfaces
{
    [global::Android.Runtime.Register ("mono/com/pollfish/interfaces/PollfishSurveyReceivedListenerImplementor")]
	internal sealed partial class IPollfishSurveyReceivedListenerImplementor : global::Java.Lang.Object, global::PollFishSDK.Interfaces.IPollfishSurveyReceivedListener {
		
		object sender;

		public IPollfishSurveyReceivedListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/pollfish/interfaces/PollfishSurveyReceivedListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef) 
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V"); 
			this.sender = sender;
		}

		public EventHandler<PollfishSurveyReceivedEventArgs> Handler;
		public void OnPollfishSurveyReceived (bool p0, int p1)
		{
			// Copying Handler once ensures the delegate checked for null is the one invoked.
			var __h = Handler;
			if (__h != null)
				__h (this.sender, new PollfishSurveyReceivedEventArgs(p0, p1));
		}

		/// <summary>
		/// True when no handler is set; a null argument throws NullReferenceException.
		/// </summary>
		internal static bool __IsEmpty (IPollfishSurveyReceivedListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
