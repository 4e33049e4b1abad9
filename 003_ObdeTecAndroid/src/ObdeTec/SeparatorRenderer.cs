/*
 * Renders the cross-platform Separator with a native SeparatorDroidView. The native view is
 * created once, the first time an element is attached, and reused when the element is swapped.
 * Every attach and every property change copies all six separator properties onto the native view
 * and then invalidates it, so the view draws from the values last pushed.
 */
using System.ComponentModel;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

[assembly: ExportRenderer(typeof(ObdeTec.Separator), typeof(ObdeTec.SeparatorRenderer))]

namespace ObdeTec
{
	/// <summary>
	/// Separator renderer.
	/// </summary>
	public class SeparatorRenderer : ViewRenderer<Separator, SeparatorDroidView>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObdeTec.SeparatorRenderer"/> class.
		/// </summary>
		public SeparatorRenderer()
		{
		}
		/// <summary>
		/// Raises the element changed event.
		/// </summary>
		/// <param name="e">E.</param>
		protected override void OnElementChanged (ElementChangedEventArgs<Separator> e)
		{
			base.OnElementChanged(e);

			// Validate the old and new arguments
			if(null == e.NewElement) {
				// On detach there is no new element to read, and SetProperties would fail on a
				// null Element.
				return;
			}

			// Instantiate the native control and assign it to the Control property with
			// the SetNativeControl method
			if(null == Control) {
				// Control is null only on first attach. Later element changes keep the same native
				// view.
				SetNativeControl (new SeparatorDroidView (this.Context));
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
			// All properties are copied again whatever property changed, so a new Separator
			// property only needs adding in SetProperties.
			SetProperties();
		}
		/// <summary>
		/// Sets the properties.
		/// </summary>
		private void SetProperties()
		{
			Control.SpacingBefore = Element.SpacingBefore;
			Control.SpacingAfter = Element.SpacingAfter;
			Control.Thickness = Element.Thickness;
			// The Forms color is converted to an Android color for the native paint.
			Control.StrokeColor = Element.Color.ToAndroid ();
			Control.StrokeType = Element.StrokeType;
			Control.Orientation = Element.Orientation;
			// This forces a redraw so the copied values show up.
			Control.Invalidate ();
		}
	}
}
