namespace Sdk.Adenda.Widget {
	[global::Android.Runtime.Register ("sdk/adenda/widget/AdendaOptedInAlertDialog", DoNotGenerateAcw=true)]
	public partial class AdendaOptedInAlertDialog : global::Sdk.Adenda.Widget.AdendaAlertDialog {

		/// <summary>
		/// Wrapper for an existing Java dialog instance; it adds no members beyond what
		/// AdendaAlertDialog provides.
		/// </summary>
		protected AdendaOptedInAlertDialog (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
