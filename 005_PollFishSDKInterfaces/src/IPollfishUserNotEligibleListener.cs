/*
 * Maps the Java interface com/pollfish/interfaces/PollfishUserNotEligibleListener onto a C#
 * interface, so a .NET object implementing it can be passed to Java code and called back.
 */
using Android.Runtime;

namespace PollFishSDK.Interfaces
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.pollfish.interfaces']/interface[@name='PollfishUserNotEligibleListener']"
	[Register ("com/pollfish/interfaces/PollfishUserNotEligibleListener", "", "PollFishSDK.Interfaces.IPollfishUserNotEligibleListenerInvoker")]
	public interface IPollfishUserNotEligibleListener : IJavaObject {
		
		/// <summary>
		/// The Java method is onUserNotEligible, without the Pollfish prefix the sibling listeners
		/// use; signature ()V takes nothing and returns void.
		/// </summary>
		[Register ("onUserNotEligible", "()V", "GetOnUserNotEligibleHandler:PollFishSDK.Interfaces.IPollfishUserNotEligibleListenerInvoker, PollFish.Android")]
		void OnUserNotEligible ();
	}
	
}
