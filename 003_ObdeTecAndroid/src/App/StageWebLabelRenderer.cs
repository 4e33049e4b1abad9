/*
 * Gives a StageWebLabel on Android a typeface loaded from the app assets under
 * AppConstants.FontStagWebMedium and copies the element's FontSize to the native TextView. This
 * runs only when a new element is attached, so later font size changes are not copied.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using ObdeTec;
using ObdeTec.Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ObdeTec.StageWebLabel), typeof(ObdeTec.Android.App.StageWebLabelRenderer))]

namespace ObdeTec.Android.App
{
	/// <summary>
	/// Stage web label renderer.
	/// </summary>
	public class StageWebLabelRenderer : LabelRenderer
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObdeTec.Android.App.StageWebLabelRenderer"/> class.
		/// </summary>
		public StageWebLabelRenderer()
		{
		}
		/// <summary>
		/// Raises the element changed event.
		/// </summary>
		/// <param name="e">E.</param>
		protected override void OnElementChanged (ElementChangedEventArgs<Xamarin.Forms.Label> e)
		{
			base.OnElementChanged (e);
			if (e.NewElement == null)
				return;
			// The ExportRenderer attribute maps this renderer to StageWebLabel, so the cast relies
			// on the element being that type.
			StageWebLabel label = e.NewElement as StageWebLabel;
			TextView lblText = base.Control;

			lblText.Typeface = Typeface.CreateFromAsset (Forms.Context.Assets, AppConstants.FontStagWebMedium);

			// The size from Xamarin.Forms is passed to TextView.TextSize, which Android reads in
			// scaled pixels.
			lblText.TextSize = (float)label.FontSize;
		}
	}
}
