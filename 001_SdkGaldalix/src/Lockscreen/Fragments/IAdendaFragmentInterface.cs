/*
 * Declares the C# binding of a Java interface in the Adenda lock-screen fragments package, so Java
 * objects that implement it can be called from C#. It has three read-only properties and three
 * methods, and each one maps to a single Java method. The attribute on the interface names the
 * invoker type that wraps Java instances of it.
 */
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Sdk.Adenda.Lockscreen.Fragments {
	[global::Android.Runtime.Register ("sdk/adenda/lockscreen/fragments/AdendaFragmentInterface", "", "Sdk.Adenda.Lockscreen.Fragments.IAdendaFragmentInterfaceInvoker")]
	public partial interface IAdendaFragmentInterface : IJavaObject {
		/// <summary>
		/// Each member's Register attribute names the Java method, its JNI signature and the
		/// handler factory on the invoker type in the Adenda.Android assembly; any rename has to
		/// keep all three consistent.
		/// </summary>
		global::Android.Content.Intent ActionIntent {
			// The signature "()Landroid/content/Intent;" means the method takes no arguments and
			// returns an android.content.Intent, which C# code sees as the bound Intent type.
			[global::Android.Runtime.Register ("getActionIntent", "()Landroid/content/Intent;", "GetGetActionIntentHandler:Sdk.Adenda.Lockscreen.Fragments.IAdendaFragmentInterfaceInvoker, Adenda.Android")]
			get;
		}

		global::Android.Util.Pair GlowpadResources {
			// android.util.Pair comes through as the non-generic binding type, so its two members
			// arrive as Java objects that the caller must cast.
			[global::Android.Runtime.Register ("getGlowpadResources", "()Landroid/util/Pair;", "GetGetGlowpadResourcesHandler:Sdk.Adenda.Lockscreen.Fragments.IAdendaFragmentInterfaceInvoker, Adenda.Android")]
			get;
		}

		bool StartHelperForResult {
			// "()Z" means the method takes no arguments and returns a boolean. The Java getter
			// keeps its get prefix, while the C# property name drops it.
			[global::Android.Runtime.Register ("getStartHelperForResult", "()Z", "GetGetStartHelperForResultHandler:Sdk.Adenda.Lockscreen.Fragments.IAdendaFragmentInterfaceInvoker, Adenda.Android")]
			get;
		}

		/// <summary>
		/// coverEntireScreen and expandOnRotation have no get prefix, so they bind as methods
		/// rather than properties, even though both return a boolean.
		/// </summary>
		[global::Android.Runtime.Register ("coverEntireScreen", "()Z", "GetCoverEntireScreenHandler:Sdk.Adenda.Lockscreen.Fragments.IAdendaFragmentInterfaceInvoker, Adenda.Android")]
		bool CoverEntireScreen ();

		[global::Android.Runtime.Register ("expandOnRotation", "()Z", "GetExpandOnRotationHandler:Sdk.Adenda.Lockscreen.Fragments.IAdendaFragmentInterfaceInvoker, Adenda.Android")]
		bool ExpandOnRotation ();

		[global::Android.Runtime.Register ("onActionFollowedAndLockScreenDismissed", "()V", "GetOnActionFollowedAndLockScreenDismissedHandler:Sdk.Adenda.Lockscreen.Fragments.IAdendaFragmentInterfaceInvoker, Adenda.Android")]
		void OnActionFollowedAndLockScreenDismissed ();
	}
}
