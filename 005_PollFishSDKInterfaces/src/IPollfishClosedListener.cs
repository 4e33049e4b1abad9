/*
 * Maps the Java interface com/pollfish/interfaces/PollfishClosedListener onto a C# interface, so a
 * .NET object implementing it can be passed to Java code and called back.
 */
using Android.Runtime;

namespace PollFishSDK.Interfaces
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.pollfish.interfaces']/interface[@name='PollfishClosedListener']"
	[Register ("com/pollfish/interfaces/PollfishClosedListener", "", "PollFishSDK.Interfaces.IPollfishClosedListenerInvoker")]
	public interface IPollfishClosedListener : IJavaObject {
		
		/// <summary>
		/// JNI signature ()V means the Java callback takes no arguments and returns void.
		/// </summary>
		[Register ("onPollfishClosed", "()V", "GetOnPollfishClosedHandler:PollFishSDK.Interfaces.IPollfishClosedListenerInvoker, PollFish.Android")]
		void OnPollfishClosed ();
	}
	
}
