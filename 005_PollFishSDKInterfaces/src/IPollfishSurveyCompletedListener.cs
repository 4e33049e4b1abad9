/*
 * Maps the Java interface com/pollfish/interfaces/PollfishSurveyCompletedListener onto a C#
 * interface that Java code calls back through with two values.
 */
using Android.Runtime;

namespace PollFishSDK.Interfaces
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.pollfish.interfaces']/interface[@name='PollfishSurveyCompletedListener']"
	[Register ("com/pollfish/interfaces/PollfishSurveyCompletedListener", "", "PollFishSDK.Interfaces.IPollfishSurveyCompletedListenerInvoker")]
	public interface IPollfishSurveyCompletedListener : IJavaObject {
		
		/// <summary>
		/// JNI signature (ZI)V means a Java boolean then a Java int, returning void; they reach C#
		/// as p0 and p1 in that order.
		/// </summary>
		[Register ("onPollfishSurveyCompleted", "(ZI)V", "GetOnPollfishSurveyCompleted_ZIHandler:PollFishSDK.Interfaces.IPollfishSurveyCompletedListenerInvoker, PollFish.Android")]
		void OnPollfishSurveyCompleted (bool p0, int p1);
	}
	
}
