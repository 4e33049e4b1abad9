namespace Sdk.Galdalix.Widget
{
	[global::Android.Runtime.Register ("sdk/galdalix/widget/GaldalixUnlockWidget", "", "Sdk.Galdalix.Widget.IGaldalixUnlockWidgetInvoker")]
	public interface IGaldalixUnlockWidget : global::Android.Runtime.IJavaObject
	{

		bool DisableBackgroundAutofill {
			[global::Android.Runtime.Register ("getDisableBackgroundAutofill", "()Z", "GetGetDisableBackgroundAutofillHandler:Sdk.Galdalix.Widget.IGaldalixUnlockWidgetInvoker, Galdalix.Android")] get;
		}

		bool MaintainAspectRatio {
			[global::Android.Runtime.Register ("getMaintainAspectRatio", "()Z", "GetGetMaintainAspectRatioHandler:Sdk.Galdalix.Widget.IGaldalixUnlockWidgetInvoker, Galdalix.Android")] get;
		}

		[global::Android.Runtime.Register ("onClick", "()V", "GetOnClickHandler:Sdk.Galdalix.Widget.IGaldalixUnlockWidgetInvoker, Galdalix.Android")]
		void OnClick ();

		/// <summary>
		/// This has the same Java name and signature as on IGaldalixUnlockInterface, but the
		/// connector names this type's own invoker.
		/// </summary>
		[global::Android.Runtime.Register ("onCtaEnabledChanged", "(Lsdk/galdalix/widget/GaldalixUnlockWidget$CTA_STATUS;)V", "GetOnCtaEnabledChanged_Lsdk_galdalix_widget_GaldalixUnlockWidget_CTA_STATUS_Handler:Sdk.Galdalix.Widget.IGaldalixUnlockWidgetInvoker, Galdalix.Android")]
		void OnCtaEnabledChanged (GaldalixUnlockWidgetCTA_STATUS p0);

		[global::Android.Runtime.Register ("onNewImpression", "()V", "GetOnNewImpressionHandler:Sdk.Galdalix.Widget.IGaldalixUnlockWidgetInvoker, Galdalix.Android")]
		void OnNewImpression ();

		/// <summary>
		/// The parameter is typed as the Java GaldalixUnlockInterface, so only objects bound to that
		/// Java type can cross over.
		/// </summary>
		[global::Android.Runtime.Register ("setGaldalixUnlockInterface", "(Lsdk/galdalix/widget/GaldalixUnlockInterface;)V", "GetSetGaldalixUnlockInterface_Lsdk_galdalix_widget_GaldalixUnlockInterface_Handler:Sdk.Galdalix.Widget.IGaldalixUnlockWidgetInvoker, Galdalix.Android")]
		void SetGaldalixUnlockInterface (global::Sdk.Galdalix.Widget.IGaldalixUnlockInterface p0);

	}
}
