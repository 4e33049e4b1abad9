// Stand-in for Android.Graphics and Android.Text: typefaces, colours, paints and a canvas that
// draws nothing (there is no screen), and spannable text that keeps its characters.
using System;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics
{
	public enum TypefaceStyle
	{
		Normal = 0,
		Bold = 1,
	}

	[Flags]
	public enum PaintFlags
	{
		AntiAlias = 1,
		UnderlineText = 8,
	}

	public class Typeface : Java.Lang.Object
	{
		Typeface (string path)
		{
			Path = path;
		}

		public string Path { get; private set; }

		public static Typeface CreateFromAsset (AssetManager mgr, string path)
		{
			return new Typeface (path);
		}
	}

	public struct Color
	{
		public Color (int r, int g, int b) : this (r, g, b, 255)
		{
		}

		public Color (int r, int g, int b, int a)
		{
			R = (byte)r;
			G = (byte)g;
			B = (byte)b;
			A = (byte)a;
		}

		public byte R { get; private set; }
		public byte G { get; private set; }
		public byte B { get; private set; }
		public byte A { get; private set; }

		public static Color White {
			get { return new Color (255, 255, 255); }
		}

		public static Color Black {
			get { return new Color (0, 0, 0); }
		}

		public static Color Transparent {
			get { return new Color (0, 0, 0, 0); }
		}
	}

	public class Paint : Java.Lang.Object
	{
		public bool AntiAlias { get; set; }
		public Color Color { get; set; }
		public float TextSize { get; set; }
		public Align TextAlign { get; set; }
		public Typeface Typeface { get; private set; }

		public sealed class Align : Java.Lang.Object
		{
			public static readonly Align Center = new Align ();
		}

		public Typeface SetTypeface (Typeface typeface)
		{
			return Typeface = typeface;
		}

		// No font metrics here: each character is taken as half the text size wide.
		public void GetTextBounds (string text, int start, int end, Rect bounds)
		{
			bounds.Left = 0;
			bounds.Top = -(int)TextSize;
			// For "hello" from 0 to 5 at text size 20 this gives a box from (0, -20) to (50, 0),
			// whereas Android measures the real glyphs.
			bounds.Right = (int)((end - start) * TextSize / 2);
			bounds.Bottom = 0;
		}
	}

	public class Canvas : Java.Lang.Object
	{
		public int Width { get; set; }
		public int Height { get; set; }

		public void DrawRect (Rect rect, Paint paint) { }
		public void DrawRect (RectF rect, Paint paint) { }
		public void DrawRoundRect (RectF rect, float rx, float ry, Paint paint) { }
		public void DrawText (string text, float x, float y, Paint paint) { }
	}

	public class Rect : Java.Lang.Object
	{
		public int Left, Top, Right, Bottom;

		public Rect ()
		{
		}

		public Rect (int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Width () { return Right - Left; }
		public int Height () { return Bottom - Top; }
	}

	public class RectF : Java.Lang.Object
	{
		public float Left, Top, Right, Bottom;

		public RectF (Rect r)
		{
			Left = r.Left;
			Top = r.Top;
			Right = r.Right;
			Bottom = r.Bottom;
		}
	}

	public class Bitmap : Java.Lang.Object
	{
		protected Bitmap (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
	}
}

namespace Android.Text
{
	public enum SpanTypes
	{
		ExclusiveExclusive = 33,
	}

	public class TextPaint : Android.Graphics.Paint
	{
	}

	public static class TextUtils
	{
		public sealed class TruncateAt : Java.Lang.Object
		{
			public static readonly TruncateAt End = new TruncateAt ();
		}
	}

	public class SpannableString : Java.Lang.Object, Java.Lang.ICharSequence
	{
		readonly string text;

		public SpannableString (string text)
		{
			this.text = text;
		}

		/// <summary>
		/// Drops the span, whereas Android keeps it and applies it when the text is laid out and
		/// drawn.
		/// </summary>
		public void SetSpan (Java.Lang.Object what, int start, int end, SpanTypes flags)
		{
		}

		public override string ToString ()
		{
			return text;
		}
	}
}

namespace Android.Text.Style
{
	public class TypefaceSpan : Java.Lang.Object
	{
		public TypefaceSpan (string family)
		{
		}

		public virtual void UpdateDrawState (Android.Text.TextPaint ds) { }
		public virtual void UpdateMeasureState (Android.Text.TextPaint paint) { }
	}
}
