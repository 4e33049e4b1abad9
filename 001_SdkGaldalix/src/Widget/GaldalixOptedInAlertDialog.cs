namespace Sdk.Galdalix.Widget {
	[global::Android.Runtime.Register ("sdk/galdalix/widget/GaldalixOptedInAlertDialog", DoNotGenerateAcw=true)]
	public partial class GaldalixOptedInAlertDialog : global::Sdk.Galdalix.Widget.GaldalixAlertDialog {

		/// <summary>
		/// Wrapper for an existing Java dialog instance; it adds no members beyond what
		/// GaldalixAlertDialog provides.
		/// </summary>
		protected GaldalixOptedInAlertDialog (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
