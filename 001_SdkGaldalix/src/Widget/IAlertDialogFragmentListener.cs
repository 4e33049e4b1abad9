/*
 * Binds a Java listener interface with two callbacks, each taking one string and returning
 * nothing, to a managed interface.
 */
namespace Sdk.Adenda.Widget
{
	/// <summary>
	/// The first argument is the Java type name; the third names the invoker type that wraps Java
	/// objects implementing it.
	/// </summary>
	[global::Android.Runtime.Register ("sdk/adenda/widget/AlertDialogFragmentListener", "", "Sdk.Adenda.Widget.IAlertDialogFragmentListenerInvoker")]
	public interface IAlertDialogFragmentListener : global::Android.Runtime.IJavaObject
	{

		/// <summary>
		/// The JNI signature means one java.lang.String argument and a void result; the connector
		/// names the handler and its assembly.
		/// </summary>
		[global::Android.Runtime.Register ("onCancelButtonPressed", "(Ljava/lang/String;)V", "GetOnCancelButtonPressed_Ljava_lang_String_Handler:Sdk.Adenda.Widget.IAlertDialogFragmentListenerInvoker, Adenda.Android")]
		void OnCancelButtonPressed (string p0);

		/// <summary>
		/// Same signature and connector pattern as the cancel callback, bound to Java's
		/// onOkButtonPressed.
		/// </summary>
		[global::Android.Runtime.Register ("onOkButtonPressed", "(Ljava/lang/String;)V", "GetOnOkButtonPressed_Ljava_lang_String_Handler:Sdk.Adenda.Widget.IAlertDialogFragmentListenerInvoker, Adenda.Android")]
		void OnOkButtonPressed (string p0);

	}
}
