/*
 * Draws the ProgressSwipeSave bar on Android straight onto the canvas, without using the stock
 * progress drawing. The element's BarBackColor fills the whole drawing rectangle first.
 * BarFrontColor then fills a rectangle whose width is that rectangle's width times Progress. A
 * positive CornerRadius rounds both fills, and otherwise plain rectangles are used. Every element
 * property change invalidates the view, so Draw reads the current values again.
 */
using System;
using System.ComponentModel;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Content;
using Android.Graphics;

[assembly: ExportRenderer(typeof(ObdeTec.ProgressSwipeSave), typeof(ObdeTec.Android.App.ProgressSwipeSaveRenderer))]

namespace ObdeTec.Android.App
{
	/// <summary>
	/// Font swipe save progress bar renderer.
	/// </summary>
	public class ProgressSwipeSaveRenderer : ProgressBarRenderer
	{
		/// <summary>
		/// Creates the progress swipe save renderer.
		/// </summary>
		public ProgressSwipeSaveRenderer()
		{
			// Clearing the will-not-draw flag lets Android call the Draw override for this
			// renderer view.
			SetWillNotDraw (false);
		}
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged (sender, e);
			// Any property change, such as Progress or a color, forces a redraw.
			Invalidate ();
		}
		/// <summary>
		/// On the draw.
		/// </summary>
		/// <param name="canvas">Canvas.</param>
		public override void Draw(global::Android.Graphics.Canvas canvas)
		{
			ProgressSwipeSave bar = (ProgressSwipeSave)Element;

			// Just draw using the Android canvas and don't call base: need curved effect
			global::Android.Graphics.Rect rect = new global::Android.Graphics.Rect();
			GetDrawingRect (rect);

			float cornerRadius = bar.CornerRadius;

			Paint paint = new Paint () { AntiAlias = true };
			paint.Color = bar.BarBackColor.ToAndroid ();
			if (cornerRadius > 0) {
				canvas.DrawRoundRect (new RectF(rect), cornerRadius, cornerRadius, paint);

				// Draw the progress
				paint.Color = bar.BarFrontColor.ToAndroid ();
				// The fill width is the full width scaled by Progress, measured from zero. For
				// example, width 200 and Progress 0.25 give Right = 50.
				rect.Right =(int)(rect.Width() * bar.Progress);
				canvas.DrawRoundRect (new RectF(rect), cornerRadius, cornerRadius, paint);

				// Simulate left side for rect
				if(bar.Progress < 1.0 && bar.Progress > 0.0)
				{
					// Left
					rect.Left += (int)cornerRadius;

					// A square rectangle is drawn from Left plus the radius to Right, only while 0
					// < Progress < 1. This squares off the right end of the partial fill and
					// leaves its left corners rounded. For example, radius 10 and Right 50 paint
					// 10..50.
					canvas.DrawRect (new RectF(rect), paint);
				}
			}
			else {
				canvas.DrawRect (new RectF(rect), paint);

				// Draw the progress
				paint.Color = bar.BarFrontColor.ToAndroid ();
				rect.Right =(int)(rect.Width() * bar.Progress);
				canvas.DrawRect (new RectF(rect), paint);
			}
		}
	}
}
