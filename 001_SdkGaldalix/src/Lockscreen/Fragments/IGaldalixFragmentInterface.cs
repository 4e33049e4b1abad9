using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Sdk.Galdalix.Lockscreen.Fragments {
	[global::Android.Runtime.Register ("sdk/galdalix/lockscreen/fragments/GaldalixFragmentInterface", "", "Sdk.Galdalix.Lockscreen.Fragments.IGaldalixFragmentInterfaceInvoker")]
	public partial interface IGaldalixFragmentInterface : IJavaObject {
		/// <summary>
		/// Each member's Register attribute names the Java method, its JNI signature and the
		/// handler factory on the invoker type in the Galdalix.Android assembly; any rename has to
		/// keep all three consistent.
		/// </summary>
		global::Android.Content.Intent ActionIntent {
			[global::Android.Runtime.Register ("getActionIntent", "()Landroid/content/Intent;", "GetGetActionIntentHandler:Sdk.Galdalix.Lockscreen.Fragments.IGaldalixFragmentInterfaceInvoker, Galdalix.Android")]
			get;
		}

		/// <summary>
		/// Typed as the raw Android Pair; this declaration gives no element types.
		/// </summary>
		global::Android.Util.Pair GlowpadResources {
			[global::Android.Runtime.Register ("getGlowpadResources", "()Landroid/util/Pair;", "GetGetGlowpadResourcesHandler:Sdk.Galdalix.Lockscreen.Fragments.IGaldalixFragmentInterfaceInvoker, Galdalix.Android")]
			get;
		}

		bool StartHelperForResult {
			[global::Android.Runtime.Register ("getStartHelperForResult", "()Z", "GetGetStartHelperForResultHandler:Sdk.Galdalix.Lockscreen.Fragments.IGaldalixFragmentInterfaceInvoker, Galdalix.Android")]
			get;
		}

		[global::Android.Runtime.Register ("coverEntireScreen", "()Z", "GetCoverEntireScreenHandler:Sdk.Galdalix.Lockscreen.Fragments.IGaldalixFragmentInterfaceInvoker, Galdalix.Android")]
		bool CoverEntireScreen ();

		[global::Android.Runtime.Register ("expandOnRotation", "()Z", "GetExpandOnRotationHandler:Sdk.Galdalix.Lockscreen.Fragments.IGaldalixFragmentInterfaceInvoker, Galdalix.Android")]
		bool ExpandOnRotation ();

		/// <summary>
		/// Takes no arguments and returns nothing, matching the "()V" signature.
		/// </summary>
		[global::Android.Runtime.Register ("onActionFollowedAndLockScreenDismissed", "()V", "GetOnActionFollowedAndLockScreenDismissedHandler:Sdk.Galdalix.Lockscreen.Fragments.IGaldalixFragmentInterfaceInvoker, Galdalix.Android")]
		void OnActionFollowedAndLockScreenDismissed ();
	}
}
