/*
 * A panel that slides up from the bottom edge of its parent to show a message, then slides back
 * down. Show displays two text lines with yes, no and close buttons, and each button runs its
 * action and hides the panel. ShowThenHide shows only the first line and hides the panel six
 * seconds after it slides in. Both methods park the view at parentHeight, wait for the first
 * layout pass to learn the container's height, and then animate upward by that height. Hide and
 * Reset need Show or ShowThenHide to have set parentHeight first.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using ObdeTec.Android.App;


namespace ObdeTec.Android
{
	public class NotificationPanel : LinearLayout, View.IOnTouchListener
	{
		/// <summary>
		/// Overrides both the draw and the measure state so that the measured width of the spanned
		/// text matches the glyphs that are drawn in the given typeface.
		/// </summary>
		public class CustomTypefaceSpan : TypefaceSpan
		{
			private Typeface typeface;

			public CustomTypefaceSpan(string family, Typeface type) : base(family)
			{
				typeface = type;
			}

			public CustomTypefaceSpan(string family, Typeface type, int size, int color) : base(family)
			{
				typeface = type;
			}

			public override void UpdateDrawState(TextPaint ds)
			{
				applyCustomTypeFace(ds, typeface);
			}

			public override void UpdateMeasureState(TextPaint paint)
			{
				applyCustomTypeFace(paint, typeface);
			}

			private static void applyCustomTypeFace(Paint paint, Typeface tf)
			{
				paint.SetTypeface(tf);
			}
		}

		private Typeface font;
		/// <summary>
		/// Adapts a C# Action to Android's layout callback, so a lambda can capture locals such as
		/// the listener itself.
		/// </summary>
		class GlobalLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
		{
			private Action on_global_layout;

			public GlobalLayoutListener(Action onGlobalLayout)
			{
				on_global_layout = onGlobalLayout;
			}

			public void OnGlobalLayout()
			{
				on_global_layout();
			}
		}

		/// <summary>
		/// panelHeight is measured from the container after layout, and parentHeight is both the
		/// hidden position and the base of the shown position.
		/// </summary>
		int panelHeight;
		int parentHeight;
		// Show's button handlers, removed again at the next Show so only its own actions run.
		EventHandler closeClick, yesClick, noClick;

		public NotificationPanel(Context context) : base(context)
		{
			Initialize();
		}

		public NotificationPanel(Context context, IAttributeSet attrs): base (context, attrs)
		{
			Initialize();
		}

		public NotificationPanel(Context context, IAttributeSet attrs, int defStyle): base(context, attrs, defStyle)
		{
			Initialize();
		}

		private void Initialize()
		{
			font = FontManager.Instance().GetTypeFace(AppConstants.FontStagWebMedium);

			LayoutInflater inflater = LayoutInflater.FromContext(Context);
			inflater.Inflate(Resource.Layout.panel, this, true);
			// The panel starts Gone, so it takes no layout space until Show or ShowThenHide makes
			// it visible.
			Visibility = ViewStates.Gone;

			this.SetOnTouchListener(this);
		}

		public bool OnTouch(View v, MotionEvent e)
		{
			Hide();
			// Returning true consumes the touch, so any tap on the panel dismisses it.
			return true;
		}

		public void Show(int parentHeight, String line1, int span_start, int span_end, String line2, Action yesPressed, Action noPressed)
		{
			this.parentHeight = parentHeight;

			var line1View = FindViewById<TextView>(Resource.Id.line1);
			SpannableString sb = new SpannableString(line1);
			// The span covers span_start up to but not including span_end: for "Hello World", 6
			// and 11 style "World". ExclusiveExclusive keeps text inserted at either edge outside
			// the span.
			sb.SetSpan(new CustomTypefaceSpan(String.Empty, font), span_start, span_end, SpanTypes.ExclusiveExclusive);
			line1View.TextFormatted = sb;
				
			var line2View = FindViewById<TextView>(Resource.Id.line2);
			line2View.Text = line2;
			// ShowThenHide leaves the second line and the buttons Gone.
			line2View.Visibility = ViewStates.Visible;

			var closeButton = FindViewById<ImageButton>(Resource.Id.closeButton);
			closeButton.Visibility = ViewStates.Visible;

			// The first time through, the stored handler is null, and removing a null handler does
			// nothing.
			closeButton.Click -= closeClick;
			closeButton.Click += closeClick = (sender, e) =>
			{
				Hide();
			};

			Button yesButton = FindViewById<Button>(Resource.Id.yesButton);
			yesButton.Visibility = ViewStates.Visible;

			yesButton.Click -= yesClick;
			yesButton.Click += yesClick = (sender, e) =>
			{
				yesPressed();
				Hide();
			};

			Button noButton = FindViewById<Button>(Resource.Id.noButton);
			noButton.Visibility = ViewStates.Visible;

			noButton.Click -= noClick;
			noButton.Click += noClick = (sender, e) =>
			{
				noPressed();
				Hide();
			};

			// The variable is declared first so that the lambda can capture it and unregister
			// itself.
			GlobalLayoutListener layoutListener = null;
			layoutListener = new GlobalLayoutListener(() =>
			{
				var container = FindViewById<LinearLayout>(Resource.Id.container);
				// Unregistering at once means the height is read and the animation started only on
				// the first layout pass, not on every later one.
				container.ViewTreeObserver.RemoveOnGlobalLayoutListener(layoutListener);
				panelHeight = container.Height;
				// With parentHeight 1000 and a container height of 200, the panel animates to a
				// translation of 800, so its bottom edge lines up with the parent's bottom.
				Animate()
					.TranslationY(this.parentHeight - panelHeight);
			});

			var panelContainer = FindViewById<LinearLayout>(Resource.Id.container);
			panelContainer.ViewTreeObserver.AddOnGlobalLayoutListener(layoutListener);

			Visibility = ViewStates.Visible;
			// The panel starts just below the visible area, and the layout listener then slides it
			// up.
			SetY(this.parentHeight);
		}

		public void ShowThenHide(int parentHeight, String line1, int span_start, int span_end)
		{
			this.parentHeight = parentHeight;

			var line1View = FindViewById<TextView>(Resource.Id.line1);
			// A span_start of -1 means the text is shown plain, with no bold span.
			if (span_start != -1)
			{
				SpannableString sb = new SpannableString(line1);
				sb.SetSpan(new CustomTypefaceSpan(String.Empty, font), span_start, span_end, SpanTypes.ExclusiveExclusive);
				line1View.TextFormatted = sb;
			}
			else
			{
				line1View.Text = line1;
			}

			var line2View = FindViewById<TextView>(Resource.Id.line2);
			line2View.Visibility = ViewStates.Gone;

			var closeButton = FindViewById<ImageButton>(Resource.Id.closeButton);

			closeButton.Visibility = ViewStates.Gone;

			Button yesButton = FindViewById<Button>(Resource.Id.yesButton);

			yesButton.Visibility = ViewStates.Gone;

			Button noButton = FindViewById<Button>(Resource.Id.noButton);

			noButton.Visibility = ViewStates.Gone;

			GlobalLayoutListener layoutListener = null;
			layoutListener = new GlobalLayoutListener(() =>
			{
				var container = FindViewById<LinearLayout>(Resource.Id.container);
				container.ViewTreeObserver.RemoveOnGlobalLayoutListener(layoutListener);
				panelHeight = container.Height;
				Animate()
					.TranslationY(this.parentHeight - panelHeight)
					.WithEndAction(new Java.Lang.Runnable(async () =>
					{
						// The continuation may run off the UI thread, which is why Hide marshals
						// its work back onto the UI thread.
						await Task.Delay(6000).ContinueWith(t => Hide());
					}));
			});

			var panelContainer = FindViewById<LinearLayout>(Resource.Id.container);
			panelContainer.ViewTreeObserver.AddOnGlobalLayoutListener(layoutListener);

			Visibility = ViewStates.Visible;
			SetY(this.parentHeight);
		}

		private void Hide()
		{
			((Activity) Context).RunOnUiThread(() =>
			{

				Animate()
					.TranslationY(parentHeight);
			});
		}

		public void Reset()
		{
			// Unlike Hide, Reset removes the panel from layout at once, with no animation.
			Visibility = ViewStates.Gone;
		}
	}
}
