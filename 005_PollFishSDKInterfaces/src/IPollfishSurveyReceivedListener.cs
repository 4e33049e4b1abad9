/*
 * Maps the Java interface com/pollfish/interfaces/PollfishSurveyReceivedListener onto a C#
 * interface that Java code calls back through with two values.
 */
using Android.Runtime;

namespace PollFishSDK.Interfaces
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.pollfish.interfaces']/interface[@name='PollfishSurveyReceivedListener']"
	[Register ("com/pollfish/interfaces/PollfishSurveyReceivedListener", "", "PollFishSDK.Interfaces.IPollfishSurveyReceivedListenerInvoker")]
	public interface IPollfishSurveyReceivedListener : IJavaObject {
		
		/// <summary>
		/// JNI signature (ZI)V means a Java boolean then a Java int, returning void; they reach C#
		/// as p0 and p1 in that order.
		/// </summary>
		[Register ("onPollfishSurveyReceived", "(ZI)V", "GetOnPollfishSurveyReceived_ZIHandler:PollFishSDK.Interfaces.IPollfishSurveyReceivedListenerInvoker, PollFish.Android")]
		void OnPollfishSurveyReceived (bool p0, int p1);
	}
	
}
