/*
 * Declares the C# binding of the Java AdendaUnlockInterface, the object that
 * IAdendaUnlockWidget.SetAdendaUnlockInterface receives. It has one getter for content parameters
 * and methods for CTA status changes, content reports and three ways to unlock. Each member maps
 * to one Java method, and Java objects are wrapped through the invoker named on the interface.
 */
namespace Sdk.Adenda.Widget
{
	[global::Android.Runtime.Register ("sdk/adenda/widget/AdendaUnlockInterface", "", "Sdk.Adenda.Widget.IAdendaUnlockInterfaceInvoker")]
	public interface IAdendaUnlockInterface : global::Android.Runtime.IJavaObject
	{

		ContentParams ContentParams {
			// The getter returns sdk.adenda.widget.ContentParams, which binds to the C#
			// ContentParams type.
			[global::Android.Runtime.Register ("getContentParams", "()Lsdk/adenda/widget/ContentParams;", "GetGetContentParamsHandler:Sdk.Adenda.Widget.IAdendaUnlockInterfaceInvoker, Adenda.Android")] get;
		}

		/// <summary>
		/// The "$" marks CTA_STATUS as a type nested inside Java's AdendaUnlockWidget.
		/// AdendaUnlockWidgetCTA_STATUS is its flattened managed name.
		/// </summary>
		[global::Android.Runtime.Register ("onCtaEnabledChanged", "(Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;)V", "GetOnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_Handler:Sdk.Adenda.Widget.IAdendaUnlockInterfaceInvoker, Adenda.Android")]
		void OnCtaEnabledChanged (AdendaUnlockWidgetCTA_STATUS p0);

		/// <summary>
		/// It takes two Java strings and a boolean and returns nothing. The names p0 to p2 come
		/// from the signature, not from Java, so their meaning has to be checked on the Java side.
		/// </summary>
		[global::Android.Runtime.Register ("reportContent", "(Ljava/lang/String;Ljava/lang/String;Z)V", "GetReportContent_Ljava_lang_String_Ljava_lang_String_ZHandler:Sdk.Adenda.Widget.IAdendaUnlockInterfaceInvoker, Adenda.Android")]
		void ReportContent (string p0, string p1, bool p2);

		[global::Android.Runtime.Register ("simpleUnlock", "()V", "GetSimpleUnlockHandler:Sdk.Adenda.Widget.IAdendaUnlockInterfaceInvoker, Adenda.Android")]
		void SimpleUnlock ();

		[global::Android.Runtime.Register ("unlockAndEngage", "()V", "GetUnlockAndEngageHandler:Sdk.Adenda.Widget.IAdendaUnlockInterfaceInvoker, Adenda.Android")]
		void UnlockAndEngage ();

		/// <summary>
		/// It is the only unlock variant that takes an argument, an android.content.Intent.
		/// simpleUnlock and unlockAndEngage take none.
		/// </summary>
		[global::Android.Runtime.Register ("unlockAndPerformIntent", "(Landroid/content/Intent;)V", "GetUnlockAndPerformIntent_Landroid_content_Intent_Handler:Sdk.Adenda.Widget.IAdendaUnlockInterfaceInvoker, Adenda.Android")]
		void UnlockAndPerformIntent (global::Android.Content.Intent p0);

	}
}
