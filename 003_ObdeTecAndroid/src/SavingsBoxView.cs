/*
 * Draws the savings box: a rectangle of FillWidth by FillHeight pixels, centered on the canvas and
 * filled with FillColor. Savings is drawn in white in the upper half at 22 scaled units, near that
 * half's bottom. Text is drawn in white in the lower half at 16 scaled units, near that half's
 * top. Each property setter stores its value and invalidates, so a renderer can set them in any
 * order before the next OnDraw reads them all. Both strings are centered horizontally in the STAG
 * Web Medium typeface from FontManager.
 */
using System.Linq;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Provider;
using Android.Database;
using Android.Util;
using Android.Text;
using ObdeTec.Android.App;

namespace ObdeTec.Android
{
	/// <summary>
	/// Savings box view.
	/// </summary>
	public class SavingsBoxView : global::Android.Views.View
	{
		private string _savings;
		private string _text;
		private int _fillwidth;
		private int _fillheight;
		/// <summary>
		/// Color left at its default is all-zero ARGB, so the box is transparent until FillColor is
		/// set.
		/// </summary>
		private global::Android.Graphics.Color _color = default(global::Android.Graphics.Color);

		/// <summary>
		/// Initializes a new instance of the <see cref="ObdeTec.Android.SavingsBoxView"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public SavingsBoxView(Context context) : 
		base(context)
		{
			// All three constructors mirror Android's View constructors, used for code creation
			// and for inflation, and share one initializer.
			Initialize();
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ObdeTec.Android.SavingsBoxView"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attrs">Atts.</param>
		public SavingsBoxView(Context context, IAttributeSet attrs): 
		base(context, attrs)
		{
			Initialize();
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ObdeTec.Android.SavingsBoxView"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attrs">Atts.</param>
		/// <param name="defStyle">Def style.</param>
		public SavingsBoxView(Context context, IAttributeSet attrs, int defStyle) : 
		base(context, attrs, defStyle)
		{
			Initialize();
		}
		/// <summary>
		/// Gets or sets the color of the fill.
		/// </summary>
		/// <value>The color of the fill.</value>
		public global::Android.Graphics.Color FillColor
		{
			get { return _color; }
			set
			{
				_color = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets the savings.
		/// </summary>
		/// <value>The savings.</value>
		public string Savings
		{
			get { return _savings; }
			set
			{
				_savings = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		/// <value>The text.</value>
		public string Text
		{
			get { return _text; }
			set
			{
				_text = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets the width of the fill.
		/// </summary>
		/// <value>The width of the fill.</value>
		public int FillWidth
		{
			get { return _fillwidth; }
			set
			{
				_fillwidth = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Gets or sets the height of the fill.
		/// </summary>
		/// <value>The height of the fill.</value>
		public int FillHeight
		{
			get { return _fillheight; }
			set
			{
				_fillheight = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Initializes this instance.
		/// </summary>
		private void Initialize()
		{
		}

		/// <summary>
		/// Sets the paint's typeface, color and size, then measures the text to place the baseline.
		/// If alignBottom is set, the baseline sits 10 px above the rect bottom. Otherwise it sits
		/// one text height plus 10 px below the rect top, so the glyphs start about 10 px down. For
		/// example, with top 150 and a text height of 30, the baseline is 190.
		/// </summary>
		private void DrawString(global::Android.Graphics.Canvas canvas, Paint p, float textSize, string text, global::Android.Graphics.Color color, Rect rect, Typeface font, bool alignBottom)
		{
			p.SetTypeface(font);
			p.Color = color;
			p.TextSize = textSize;
			Rect rectText = new Rect();
			// The text length is read here, so text must not be null. OnDraw passes an empty
			// string in place of a null.
			p.GetTextBounds(text, 0, text.Length, rectText);
			int yPos = 0;
			if (alignBottom) {
				yPos = rect.Bottom - 10;
			}
			else {
				yPos = rect.Top + rectText.Height() + 10;
			}
			p.TextAlign = global::Android.Graphics.Paint.Align.Center;
			// With center alignment, x is the middle of the drawn text, which is the horizontal
			// center of rect.
			canvas.DrawText(text, rect.Left + rect.Width() / 2, yPos, p);
		}

		/// <summary>
		/// Raises the draw event.
		/// </summary>
		/// <param name="canvas">Canvas.</param>
		protected override void OnDraw(global::Android.Graphics.Canvas canvas)
		{
			base.OnDraw(canvas);

			// Update the UI based on the parameters set from the control
			Paint paint = new Paint { AntiAlias = true };
			paint.Color = this.FillColor;

			// Center and update box based on height and width
			int cx = (canvas.Width - this.FillWidth)/2;
			// The box is centered on the canvas. For example, a 400x300 canvas with a 200x100 fill
			// gives cx 100 and cy 100, so the rect is (100,100)-(300,200). A fill larger than the
			// canvas makes cx or cy negative, and the box is clipped.
			int cy = (canvas.Height - this.FillHeight)/2;
			Rect rect = new Rect(cx, cy, cx + this.FillWidth, cy + this.FillHeight);
			canvas.DrawRect (rect, paint);


			Typeface tf = FontManager.Instance ().GetTypeFace (AppConstants.FontStagWebMedium);
			// Font updates is unclear due to odd spacing. So hack in manual updated size
			paint.SetTypeface(tf);
			paint.Color = global::Android.Graphics.Color.White;

			// ScaledDensity includes the user's font scale. On a scaled density of 2.0 the savings
			// text is 44 px and the label text is 32 px.
			float scaledDensity = Resources.DisplayMetrics.ScaledDensity;
			float savingsTextSize = 22.0f * scaledDensity;
			float textTextSize = 16.0f * scaledDensity;

			// The box is split into two halves. For the rect (100,100)-(300,200), savingsRect
			// spans 100..150 and textRect spans 150..200. That puts the Savings baseline at 140
			// and the Text baseline at 160 plus the label's height.
			Rect savingsRect = new Rect(cx, cy, rect.Right, cy + (rect.Height() / 2));
			Rect textRect = new Rect(cx, savingsRect.Bottom, rect.Right, rect.Bottom);
			DrawString (canvas, paint, savingsTextSize, Savings == null ? string.Empty : Savings, global::Android.Graphics.Color.White, savingsRect, tf, true);
			DrawString (canvas, paint, textTextSize, Text == null ? string.Empty : Text, global::Android.Graphics.Color.White, textRect, tf, false);
		}
	}
}
