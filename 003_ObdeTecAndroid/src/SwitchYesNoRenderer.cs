/*
 * Makes the Android switch behind a SwitchYesNo show YES and NO as its on and off labels, with
 * white text. This is applied once, when the element is attached.
 */
using ObdeTec.Android;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Graphics;


[assembly: ExportRenderer(typeof(ObdeTec.SwitchYesNo), typeof(ObdeTec.Android.SwitchYesNoRenderer))]

namespace ObdeTec.Android
{
	/// <summary>
	/// Switch yes or no renderer.
	/// </summary>
	public class SwitchYesNoRenderer : SwitchRenderer
	{
		/// <summary>
		/// Creates the switch yes or no renderer.
		/// </summary>
		public SwitchYesNoRenderer ()
		{
		}
		/// <summary>
		/// Raises the element changed event.
		/// </summary>
		/// <param name="e">E.</param>
		protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Switch> e)
		{
			base.OnElementChanged(e);

			// If no native switch exists yet, the labels and color are left unchanged.
			if(null != this.Control)
			{
				this.Control.TextOn="YES";
				this.Control.TextOff="NO";

				this.Control.SetTextColor(global::Android.Graphics.Color.White);
			}
		}
	}
}
