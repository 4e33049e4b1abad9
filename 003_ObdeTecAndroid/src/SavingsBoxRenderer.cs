/*
 * Renders the cross-platform SavingsBox with a native SavingsBoxView. The native view is created
 * on first attach and reused afterwards. On attach and on every property change, SetProperties
 * copies the color, the savings text and the label text. It also converts the element's
 * WidthRequest and HeightRequest from device-independent units to pixels for the fill size. The
 * view draws only from these copied values and never reads the element itself.
 */
using System.ComponentModel;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Content;
using Android.Graphics;

[assembly: ExportRenderer(typeof(ObdeTec.SavingsBox), typeof(ObdeTec.Android.SavingsBoxRenderer))]

namespace ObdeTec.Android
{
	/// <summary>
	/// Savings box renderer.
	/// </summary>
	public class SavingsBoxRenderer : ViewRenderer<SavingsBox, SavingsBoxView>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObdeTec.Android.SavingsBoxRenderer"/> class.
		/// </summary>
		public SavingsBoxRenderer()
		{
		}
		/// <summary>
		/// Raises the element changed event.
		/// </summary>
		/// <param name="e">E.</param>
		protected override void OnElementChanged (ElementChangedEventArgs<SavingsBox> e)
		{
			base.OnElementChanged(e);

			// Validate the old and new arguments
			if(null == e.NewElement) {
				// With no new element there is nothing to read, and Element would be null inside
				// SetProperties.
				return;
			}

			// Instantiate the native control and assign it to the Control property with
			// the SetNativeControl method
			if(null == Control) {
				// Control is null only on first attach, so the same native view is kept across
				// element swaps.
				SetNativeControl (new SavingsBoxView (this.Context));
			}

			// Configure the native control and subscribe to event handlers
			SetProperties();
		}
		/// <summary>
		/// Raises the element property changed event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		protected override void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);
			// Every property change reapplies all values, whatever property changed.
			SetProperties();
		}
		/// <summary>
		/// Sets the properties.
		/// </summary>
		private void SetProperties()
		{
			SavingsBoxView view = Control;

			// Instead of following Xamarin's example, use cross-platform Element "fake" repeater
			view.FillColor = Element.Color.ToAndroid ();
			view.Savings = Element.Savings;
			view.Text = Element.Text;

			// The fill size is converted from dp to pixels with the display metrics. For example,
			// WidthRequest 100 on a density of 2.0 gives FillWidth 200.
			view.FillWidth = (int)global::Android.Util.TypedValue.ApplyDimension (global::Android.Util.ComplexUnitType.Dip, (float)Element.WidthRequest, this.Resources.DisplayMetrics);
			view.FillHeight = (int)global::Android.Util.TypedValue.ApplyDimension (global::Android.Util.ComplexUnitType.Dip, (float)Element.HeightRequest, this.Resources.DisplayMetrics);

			// Each setter above already invalidates the view, so this call only repeats the redraw
			// request.
			Control.Invalidate ();
		}
	}
}
