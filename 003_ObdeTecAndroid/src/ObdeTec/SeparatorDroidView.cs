using System;

using Android.Content;
using Android.Graphics;

namespace ObdeTec
{
	/// <summary>
	/// Native view of a Separator: a line of Thickness, SpacingBefore in from its edge. The default
	/// Vertical orientation separates items stacked vertically, so its line runs across the width.
	/// </summary>
	public class SeparatorDroidView : global::Android.Views.View
	{
		public SeparatorDroidView (Context context) : base (context)
		{
		}

		public double SpacingBefore { get; set; }

		public double SpacingAfter { get; set; }

		public double Thickness { get; set; }

		public global::Android.Graphics.Color StrokeColor { get; set; }

		public StrokeType StrokeType { get; set; }

		public SeparatorOrientation Orientation { get; set; }

		/// <summary>
		/// A dash is three thicknesses long and a dot one, each followed by a gap of its own length.
		/// </summary>
		protected override void OnDraw (Canvas canvas)
		{
			base.OnDraw (canvas);
			float density = Resources.DisplayMetrics.Density;
			int before = (int)(SpacingBefore * density);
			int thickness = Math.Max (1, (int)(Thickness * density));
			bool across = Orientation == SeparatorOrientation.Vertical;
			int length = across ? canvas.Width : canvas.Height;
			int piece = StrokeType == StrokeType.Solid ? length : (StrokeType == StrokeType.Dashed ? 3 * thickness : thickness);

			Paint paint = new Paint { AntiAlias = true };
			paint.Color = StrokeColor;
			for (int start = 0; start < length; start += 2 * piece) {
				int end = Math.Min (length, start + piece);
				Rect rect = across ? new Rect (start, before, end, before + thickness) : new Rect (before, start, before + thickness, end);
				canvas.DrawRect (rect, paint);
			}
		}
	}
}
