/*
 * Maps the Java interface com/pollfish/interfaces/PollfishOpenedListener onto a C# interface, so a
 * .NET object implementing it can be passed to Java code and called back.
 */
using Android.Runtime;

namespace PollFishSDK.Interfaces
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.pollfish.interfaces']/interface[@name='PollfishOpenedListener']"
	[Register ("com/pollfish/interfaces/PollfishOpenedListener", "", "PollFishSDK.Interfaces.IPollfishOpenedListenerInvoker")]
	public interface IPollfishOpenedListener : IJavaObject {
		
		/// <summary>
		/// JNI signature ()V means the Java callback takes no arguments and returns void.
		/// </summary>
		[Register ("onPollfishOpened", "()V", "GetOnPollfishOpenedHandler:PollFishSDK.Interfaces.IPollfishOpenedListenerInvoker, PollFish.Android")]
		void OnPollfishOpened ();
	}
	
}
