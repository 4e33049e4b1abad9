// Stand-in for Android.Views: a view tree the host can walk (ids, visibility, children, clicks),
// with no screen, measuring or drawing behind it.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	public interface IViewParent : IJavaObject
	{
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
	}

	public class MotionEvent : Java.Lang.Object
	{
		float x, y;

		protected MotionEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		MotionEvent ()
		{
		}

		public MotionEventActions Action { get; private set; }
		public long EventTime { get; private set; }
		public float GetX () { return x; }
		public float GetY () { return y; }

		public static MotionEvent Obtain (long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
		{
			return new MotionEvent { Action = action, EventTime = eventTime, x = x, y = y };
		}
	}

	public class View : Java.Lang.Object
	{
		readonly ViewTreeObserver observer = new ViewTreeObserver ();
		ViewStates visibility;

		public View (Context context)
		{
			Context = context;
		}

		public View (Context context, IAttributeSet attrs) : this (context)
		{
		}

		public View (Context context, IAttributeSet attrs, int defStyle) : this (context)
		{
		}

		protected View (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public interface IOnClickListener : IJavaObject
		{
			void OnClick (View v);
		}

		public interface IOnTouchListener : IJavaObject
		{
			bool OnTouch (View v, MotionEvent e);
		}

		public event EventHandler Click;

		public Context Context { get; private set; }
		/// <summary>
		/// Id starts at 0 in this stub, unlike Android, where an unset id is NO_ID (-1), so
		/// FindViewById(0) here matches every view whose id was never set.
		/// </summary>
		public virtual int Id { get; set; }
		public IViewParent Parent { get; internal set; }
		public bool LongClickable { get; set; }
		public int Height { get; set; }
		public int Width { get; set; }
		public float TranslationY { get; set; }
		public float Y { get; private set; }

		public ViewTreeObserver ViewTreeObserver {
			get { return observer; }
		}

		public Resources Resources {
			get { return Context == null ? Resources.System : Context.Resources; }
		}

		public IBinder WindowToken {
			// Always null in this stub; on Android an attached view returns its window's token.
			get { return null; }
		}

		public ViewStates Visibility {
			get { return visibility; }
			set {
				if (visibility == value)
					return;
				visibility = value;
				OnVisibilityChanged (this, value);
			}
		}

		protected virtual void OnVisibilityChanged (View changedView, ViewStates visibility) { }
		protected virtual void OnAttachedToWindow () { }
		protected virtual void OnDetachedFromWindow () { }
		protected virtual void OnDraw (Canvas canvas) { }

		public virtual void Draw (Canvas canvas)
		{
			OnDraw (canvas);
		}

		/// <summary>
		/// On detach this stub tells a group before its children; Android's ViewGroup tells the
		/// children first.
		/// </summary>
		internal void DispatchAttached (bool attached)
		{
			if (attached)
				OnAttachedToWindow ();
			else
				OnDetachedFromWindow ();
			var g = this as ViewGroup;
			if (g != null)
				foreach (var c in g.Children)
					c.DispatchAttached (attached);
		}

		/// <summary>
		/// The listener is dropped here; on Android it receives the view's touch events.
		/// </summary>
		public void SetOnTouchListener (IOnTouchListener listener)
		{
		}

		// The host's tap.
		public virtual bool PerformClick ()
		{
			var click = Click;
			if (click != null)
				click (this, EventArgs.Empty);
			return click != null;
		}

		public void SetY (float y)
		{
			Y = y;
		}

		public void SetWillNotDraw (bool willNotDraw)
		{
		}

		public void Invalidate ()
		{
		}

		/// <summary>
		/// Top-left is always 0,0 here; Android offsets the rectangle by the view's scroll
		/// position.
		/// </summary>
		public void GetDrawingRect (Rect outRect)
		{
			outRect.Left = 0;
			outRect.Top = 0;
			outRect.Right = Width;
			outRect.Bottom = Height;
		}

		public ViewPropertyAnimator Animate ()
		{
			return new ViewPropertyAnimator (this);
		}

		public virtual View FindViewById (int id)
		{
			return Id == id ? this : null;
		}

		public T FindViewById<T> (int id) where T : View
		{
			return FindViewById (id) as T;
		}
	}

	public abstract class ViewGroup : View, IViewParent
	{
		readonly List<View> children = new List<View> ();

		protected ViewGroup (Context context) : base (context)
		{
		}

		protected ViewGroup (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		protected ViewGroup (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
		}

		protected ViewGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal IList<View> Children {
			get { return children.ToList (); }
		}

		public int ChildCount {
			get { return children.Count; }
		}

		public View GetChildAt (int index)
		{
			return index >= 0 && index < children.Count ? children [index] : null;
		}

		/// <summary>
		/// Unlike Android, which throws when the child already has a parent, this stub adds it
		/// anyway and only repoints Parent.
		/// </summary>
		public virtual void AddView (View child)
		{
			children.Add (child);
			child.Parent = this;
		}

		public virtual void RemoveView (View child)
		{
			if (children.Remove (child))
				child.Parent = null;
		}

		public void RemoveAllViews ()
		{
			foreach (var c in children.ToList ())
				RemoveView (c);
		}

		public override View FindViewById (int id)
		{
			return base.FindViewById (id) ?? children.Select (c => c.FindViewById (id)).FirstOrDefault (v => v != null);
		}
	}

	// Global-layout listeners are told once a layout pass would have run: on the next UI-thread turn.
	public class ViewTreeObserver : Java.Lang.Object
	{
		readonly List<IOnGlobalLayoutListener> listeners = new List<IOnGlobalLayoutListener> ();

		public interface IOnGlobalLayoutListener : IJavaObject
		{
			void OnGlobalLayout ();
		}

		/// <summary>
		/// Each registration is called at most once here; Android calls the listener after every
		/// global layout until it is removed.
		/// </summary>
		public void AddOnGlobalLayoutListener (IOnGlobalLayoutListener listener)
		{
			lock (listeners)
				listeners.Add (listener);
			Looper.MainLooper.Post (() => {
				bool still;
				lock (listeners)
					still = listeners.Contains (listener);
				if (still)
					listener.OnGlobalLayout ();
			});
		}

		public void RemoveOnGlobalLayoutListener (IOnGlobalLayoutListener listener)
		{
			lock (listeners)
				listeners.Remove (listener);
		}
	}

	// Applies each change at once; an end action runs on the next UI-thread turn.
	public class ViewPropertyAnimator : Java.Lang.Object
	{
		readonly View view;

		internal ViewPropertyAnimator (View view)
		{
			this.view = view;
		}

		public ViewPropertyAnimator TranslationY (float value)
		{
			view.TranslationY = value;
			return this;
		}

		public ViewPropertyAnimator WithEndAction (Java.Lang.IRunnable runnable)
		{
			Looper.MainLooper.Post (runnable.Run);
			return this;
		}
	}

	public class GestureDetector : Java.Lang.Object
	{
		readonly IOnGestureListener listener;
		MotionEvent down;

		public GestureDetector (IOnGestureListener listener)
		{
			this.listener = listener;
		}

		// A press, then its release: moved past the touch slop it is a fling at the speed of the
		// move, else a tap.
		public bool OnTouchEvent (MotionEvent e)
		{
			if (e.Action == MotionEventActions.Down) {
				down = e;
				return listener.OnDown (e);
			}
			var start = down;
			down = null;
			if (e.Action != MotionEventActions.Up || start == null)
				return false;
			float dx = e.GetX () - start.GetX (), dy = e.GetY () - start.GetY ();
			if (dx * dx + dy * dy < 8 * 8)
				return listener.OnSingleTapUp (e);
			float seconds = Math.Max (1, e.EventTime - start.EventTime) / 1000f;
			return listener.OnFling (start, e, dx / seconds, dy / seconds);
		}

		public interface IOnGestureListener : IJavaObject
		{
			bool OnDown (MotionEvent e);
			bool OnFling (MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
			void OnLongPress (MotionEvent e);
			bool OnScroll (MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
			void OnShowPress (MotionEvent e);
			bool OnSingleTapUp (MotionEvent e);
		}

		public class SimpleOnGestureListener : Java.Lang.Object
		{
			public SimpleOnGestureListener ()
			{
			}

			protected SimpleOnGestureListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}

	public interface IMenu : IJavaObject
	{
	}

	public interface IMenuItem : IJavaObject
	{
		int ItemId { get; }
	}

	[Flags]
	public enum WindowManagerFlags
	{
		KeepScreenOn = 128,
	}

	public class Window : Java.Lang.Object
	{
		internal Window (View decor)
		{
			DecorView = decor;
		}

		public View DecorView { get; private set; }
		public WindowManagerFlags Flags { get; private set; }

		public void ClearFlags (WindowManagerFlags flags)
		{
			Flags &= ~flags;
		}
	}
}

namespace Android.Views.InputMethods
{
	public enum HideSoftInputFlags
	{
		None = 0,
		NotAlways = 2,
	}

	public class InputMethodManager : Java.Lang.Object
	{
		/// <summary>
		/// Always true here; Android returns true only when the call actually hid the keyboard.
		/// </summary>
		public bool HideSoftInputFromWindow (Android.OS.IBinder windowToken, HideSoftInputFlags flags)
		{
			return true;
		}
	}
}
