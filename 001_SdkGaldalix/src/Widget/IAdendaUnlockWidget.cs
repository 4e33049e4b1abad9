namespace Sdk.Adenda.Widget
{
	[global::Android.Runtime.Register ("sdk/adenda/widget/AdendaUnlockWidget", "", "Sdk.Adenda.Widget.IAdendaUnlockWidgetInvoker")]
	public interface IAdendaUnlockWidget : global::Android.Runtime.IJavaObject
	{

		bool DisableBackgroundAutofill {
			[global::Android.Runtime.Register ("getDisableBackgroundAutofill", "()Z", "GetGetDisableBackgroundAutofillHandler:Sdk.Adenda.Widget.IAdendaUnlockWidgetInvoker, Adenda.Android")] get;
		}

		bool MaintainAspectRatio {
			[global::Android.Runtime.Register ("getMaintainAspectRatio", "()Z", "GetGetMaintainAspectRatioHandler:Sdk.Adenda.Widget.IAdendaUnlockWidgetInvoker, Adenda.Android")] get;
		}

		[global::Android.Runtime.Register ("onClick", "()V", "GetOnClickHandler:Sdk.Adenda.Widget.IAdendaUnlockWidgetInvoker, Adenda.Android")]
		void OnClick ();

		/// <summary>
		/// This has the same Java name and signature as on IAdendaUnlockInterface, but the
		/// connector names this type's own invoker.
		/// </summary>
		[global::Android.Runtime.Register ("onCtaEnabledChanged", "(Lsdk/adenda/widget/AdendaUnlockWidget$CTA_STATUS;)V", "GetOnCtaEnabledChanged_Lsdk_adenda_widget_AdendaUnlockWidget_CTA_STATUS_Handler:Sdk.Adenda.Widget.IAdendaUnlockWidgetInvoker, Adenda.Android")]
		void OnCtaEnabledChanged (AdendaUnlockWidgetCTA_STATUS p0);

		[global::Android.Runtime.Register ("onNewImpression", "()V", "GetOnNewImpressionHandler:Sdk.Adenda.Widget.IAdendaUnlockWidgetInvoker, Adenda.Android")]
		void OnNewImpression ();

		/// <summary>
		/// The parameter is typed as the Java AdendaUnlockInterface, so only objects bound to that
		/// Java type can cross over.
		/// </summary>
		[global::Android.Runtime.Register ("setAdendaUnlockInterface", "(Lsdk/adenda/widget/AdendaUnlockInterface;)V", "GetSetAdendaUnlockInterface_Lsdk_adenda_widget_AdendaUnlockInterface_Handler:Sdk.Adenda.Widget.IAdendaUnlockWidgetInvoker, Adenda.Android")]
		void SetAdendaUnlockInterface (global::Sdk.Adenda.Widget.IAdendaUnlockInterface p0);

	}
}
