/*
 * Carries the Java survey-completed callback into C#: the Java peer made by the constructor calls
 * OnPollfishSurveyCompleted with a boolean and an int, which are wrapped in
 * PollfishSurveyCompletedEventArgs and raised on Handler with the stored sender. Nothing is raised
 * while Handler is null.
 */
using System;
using Android.Runtime;

using PollFishSDK;
using PollFishSDK.Interfaces;

namespace PollFishSDK.Interfaces
{
    /// <summary>
    /// Immutable pair of the callback's two arguments, set only by the constructor and exposed
    /// unchanged as P0 and P1.
    /// </summary>
    public class PollfishSurveyCompletedEventArgs : EventArgs
    {
        bool p0;
        public bool P0 { get { return p0; } }
        int p1;
        public int P1 { get { return p1; } }

        public PollfishSurveyCompletedEventArgs(bool p0, int p1)
        {
            this.p0 = p0;
            this.p1 = p1;
        }
    }
}

namespace PollFishSDK.Interfaces
{
    [global::Android.Runtime.Register ("mono/com/pollfish/interfaces/PollfishSurveyCompletedListenerImplementor")]
	internal sealed partial class IPollfishSurveyCompletedListenerImplementor : global::Java.Lang.Object, global::PollFishSDK.Interfaces.IPollfishSurveyCompletedListener {
		
		object sender;

		public IPollfishSurveyCompletedListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/pollfish/interfaces/PollfishSurveyCompletedListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef) 
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V"); 
			this.sender = sender;
		}

		public EventHandler<PollfishSurveyCompletedEventArgs> Handler;
		public void OnPollfishSurveyCompleted (bool p0, int p1)
		{
			var __h = Handler;
			if (__h != null)
				__h (this.sender, new PollfishSurveyCompletedEventArgs(p0, p1));
		}

		/// <summary>
		/// Returns true when no handler is attached; passing null throws a NullReferenceException
		/// on the field read.
		/// </summary>
		internal static bool __IsEmpty (IPollfishSurveyCompletedListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
