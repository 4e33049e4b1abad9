namespace Sdk.Galdalix.Widget
{
	/// <summary>
	/// Binds the Java interface to this managed interface. The third argument names the invoker
	/// type that wraps Java objects implementing it.
	/// </summary>
	[global::Android.Runtime.Register ("sdk/galdalix/widget/GaldalixUnlockInterface", "", "Sdk.Galdalix.Widget.IGaldalixUnlockInterfaceInvoker")]
	public interface IGaldalixUnlockInterface : global::Android.Runtime.IJavaObject
	{

		/// <summary>
		/// Each connector names a static factory on the invoker. That factory supplies the delegate
		/// Java calls when a managed class implements this interface.
		/// </summary>
		ContentParams ContentParams {
			[global::Android.Runtime.Register ("getContentParams", "()Lsdk/galdalix/widget/ContentParams;", "GetGetContentParamsHandler:Sdk.Galdalix.Widget.IGaldalixUnlockInterfaceInvoker, Galdalix.Android")] get;
		}

		/// <summary>
		/// The "$" marks CTA_STATUS as a type nested inside Java's GaldalixUnlockWidget.
		/// GaldalixUnlockWidgetCTA_STATUS is its flattened managed name.
		/// </summary>
		[global::Android.Runtime.Register ("onCtaEnabledChanged", "(Lsdk/galdalix/widget/GaldalixUnlockWidget$CTA_STATUS;)V", "GetOnCtaEnabledChanged_Lsdk_galdalix_widget_GaldalixUnlockWidget_CTA_STATUS_Handler:Sdk.Galdalix.Widget.IGaldalixUnlockInterfaceInvoker, Galdalix.Android")]
		void OnCtaEnabledChanged (GaldalixUnlockWidgetCTA_STATUS p0);

		/// <summary>
		/// "Z" is a Java boolean. Both strings are Java references, so either may arrive null.
		/// </summary>
		[global::Android.Runtime.Register ("reportContent", "(Ljava/lang/String;Ljava/lang/String;Z)V", "GetReportContent_Ljava_lang_String_Ljava_lang_String_ZHandler:Sdk.Galdalix.Widget.IGaldalixUnlockInterfaceInvoker, Galdalix.Android")]
		void ReportContent (string p0, string p1, bool p2);

		[global::Android.Runtime.Register ("simpleUnlock", "()V", "GetSimpleUnlockHandler:Sdk.Galdalix.Widget.IGaldalixUnlockInterfaceInvoker, Galdalix.Android")]
		void SimpleUnlock ();

		[global::Android.Runtime.Register ("unlockAndEngage", "()V", "GetUnlockAndEngageHandler:Sdk.Galdalix.Widget.IGaldalixUnlockInterfaceInvoker, Galdalix.Android")]
		void UnlockAndEngage ();

		[global::Android.Runtime.Register ("unlockAndPerformIntent", "(Landroid/content/Intent;)V", "GetUnlockAndPerformIntent_Landroid_content_Intent_Handler:Sdk.Galdalix.Widget.IGaldalixUnlockInterfaceInvoker, Galdalix.Android")]
		void UnlockAndPerformIntent (global::Android.Content.Intent p0);

	}
}
