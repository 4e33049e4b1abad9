// Stand-in for Android.Widget: the widgets the app and the lock-screen binding use, holding their
// text, check state and children for the host to show and work. No screen behind them.
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		public TextView (Context context) : base (context) { }
		protected TextView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public virtual string Text { get; set; }
		public string Hint { get; set; }
		public Typeface Typeface { get; set; }
		public float TextSize { get; set; }
		public PaintFlags PaintFlags { get; set; }
		public TextUtils.TruncateAt Ellipsize { get; set; }
		public Color TextColor { get; private set; }

		public Java.Lang.ICharSequence TextFormatted {
			get { return Text == null ? null : new SpannableString (Text); }
			set { Text = value == null ? null : value.ToString (); }
		}

		/// <summary>
		/// The style is ignored in this stub; Android applies it, for example making the face bold.
		/// </summary>
		public void SetTypeface (Typeface tf, TypefaceStyle style)
		{
			Typeface = tf;
		}

		/// <summary>
		/// The unit is dropped, so TextSize reads back the number given; Android converts it to
		/// pixels, so 14 sp at a scale of 2 reads back 28.
		/// </summary>
		public void SetTextSize (ComplexUnitType unit, float size)
		{
			TextSize = size;
		}

		/// <summary>
		/// Does nothing here; Android limits the text to that many lines.
		/// </summary>
		public void SetMaxLines (int maxlines)
		{
		}

		public void SetTextColor (Color color)
		{
			TextColor = color;
		}
	}

	public class EditText : TextView
	{
		public EditText (Context context) : base (context) { }
	}

	public class Button : TextView
	{
		public Button (Context context) : base (context) { }
		protected Button (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	public abstract class CompoundButton : Button
	{
		protected CompoundButton (Context context) : base (context) { }
		protected CompoundButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public bool Checked { get; set; }

		// A tap toggles the check, as on the phone.
		public override bool PerformClick ()
		{
			Checked = !Checked;
			return base.PerformClick ();
		}
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox (Context context) : base (context) { }
	}

	public class Switch : CompoundButton
	{
		public Switch (Context context) : base (context) { }
		protected Switch (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public string TextOn { get; set; }
		public string TextOff { get; set; }
	}

	public class ImageView : View
	{
		public ImageView (Context context) : base (context) { }
	}

	public class ImageButton : ImageView
	{
		public ImageButton (Context context) : base (context) { }
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context) : base (context) { }
		public LinearLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public LinearLayout (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { }
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout (Context context) : base (context) { }
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout (Context context) : base (context) { }
		protected RelativeLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	public class ListView : ViewGroup
	{
		public ListView (Context context) : base (context) { }
	}

	public class ProgressBar : View
	{
		public ProgressBar (Context context) : base (context) { }
		protected ProgressBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public int Progress { get; set; }
	}

	public abstract class AbsSeekBar : ProgressBar
	{
		protected AbsSeekBar (Context context) : base (context) { }
		protected AbsSeekBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	public class SeekBar : AbsSeekBar
	{
		public SeekBar (Context context) : base (context) { }
		protected SeekBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public interface IOnSeekBarChangeListener : IJavaObject
		{
		}
	}

	public abstract class BaseAdapter : Java.Lang.Object
	{
		protected BaseAdapter ()
		{
		}

		protected BaseAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem (int position);
		public abstract long GetItemId (int position);
		public abstract View GetView (int position, View convertView, ViewGroup parent);
	}
}
