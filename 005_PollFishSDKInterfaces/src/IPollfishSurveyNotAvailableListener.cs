/*
 * Maps the Java interface com/pollfish/interfaces/PollfishSurveyNotAvailableListener onto a C#
 * interface, so a .NET object implementing it can be passed to Java code and called back.
 */
using Android.Runtime;

namespace PollFishSDK.Interfaces
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.pollfish.interfaces']/interface[@name='PollfishSurveyNotAvailableListener']"
	[Register ("com/pollfish/interfaces/PollfishSurveyNotAvailableListener", "", "PollFishSDK.Interfaces.IPollfishSurveyNotAvailableListenerInvoker")]
	public interface IPollfishSurveyNotAvailableListener : IJavaObject {
		
		/// <summary>
		/// JNI signature ()V means no arguments and a void return; the connector string names the
		/// handler getter on the invoker type.
		/// </summary>
		[Register ("onPollfishSurveyNotAvailable", "()V", "GetOnPollfishSurveyNotAvailableHandler:PollFishSDK.Interfaces.IPollfishSurveyNotAvailableListenerInvoker, PollFish.Android")]
		void OnPollfishSurveyNotAvailable ();
	}
	
}
