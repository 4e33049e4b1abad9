// Stands in for the Xamarin.Forms Android platform's renderers: each is given its element as the
// real platform does (OnElementChanged, property changes) and holds a plain native control.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Views;
using AView = Android.Views.View;
using AColor = Android.Graphics.Color;

namespace Xamarin.Forms.Platform.Android
{
	public interface IVisualElementRenderer : IDisposable
	{
		VisualElement Element { get; }
		AView View { get; }
		void SetElement (VisualElement element);
	}

	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs (TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement OldElement { get; private set; }
		public TElement NewElement { get; private set; }
	}

	public abstract class VisualElementRenderer<TElement> : ViewGroup, IVisualElementRenderer where TElement : VisualElement
	{
		protected VisualElementRenderer (Context context) : base (context)
		{
		}

		public TElement Element { get; private set; }

		VisualElement IVisualElementRenderer.Element {
			get { return Element; }
		}

		AView IVisualElementRenderer.View {
			get { return this; }
		}

		void IVisualElementRenderer.SetElement (VisualElement element)
		{
			SetElement ((TElement)element);
		}

		public void SetElement (TElement element)
		{
			var old = Element;
			if (old != null)
				old.PropertyChanged -= OnElementPropertyChanged;
			Element = element;
			if (element != null)
				element.PropertyChanged += OnElementPropertyChanged;
			OnElementChanged (new ElementChangedEventArgs<TElement> (old, element));
		}

		protected virtual void OnElementChanged (ElementChangedEventArgs<TElement> e)
		{
		}

		protected virtual void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
		}

		// The platform's call for a page coming on (again) or going off the screen.
		internal void SetShown (bool shown)
		{
			var state = shown ? ViewStates.Visible : ViewStates.Gone;
			if (Visibility == state)
				OnVisibilityChanged (this, state);
			else
				Visibility = state;
		}

		protected override void Dispose (bool disposing)
		{
			if (disposing && Element != null)
				Element.PropertyChanged -= OnElementPropertyChanged;
			base.Dispose (disposing);
		}
	}

	public class PageRenderer : VisualElementRenderer<Page>
	{
		public PageRenderer () : base (Forms.Context)
		{
		}
	}

	public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
	{
		protected ViewRenderer () : base (Forms.Context)
		{
		}

		public TNativeView Control { get; private set; }

		protected virtual TNativeView CreateNativeControl ()
		{
			return null;
		}

		protected override void OnElementChanged (ElementChangedEventArgs<TView> e)
		{
			base.OnElementChanged (e);
			if (e.NewElement != null && Control == null) {
				var control = CreateNativeControl ();
				if (control != null)
					SetNativeControl (control);
			}
		}

		protected void SetNativeControl (TNativeView control)
		{
			if (Control != null)
				RemoveView (Control);
			Control = control;
			AddView (control);
		}
	}

	// The platform's own view renderers: each makes its plain native control from the context.
	public abstract class NativeViewRenderer<TView, TNativeView> : ViewRenderer<TView, TNativeView> where TView : View where TNativeView : AView
	{
		protected override TNativeView CreateNativeControl ()
		{
			return (TNativeView)Activator.CreateInstance (typeof (TNativeView), Context);
		}
	}

	/// <summary>
	/// Unlike the Xamarin.Forms renderers, these only create the control and never copy the
	/// element's properties, such as a label's Text, onto it.
	/// </summary>
	public class LabelRenderer : NativeViewRenderer<Label, global::Android.Widget.TextView> { }
	public class ButtonRenderer : NativeViewRenderer<Button, global::Android.Widget.Button> { }
	public class SwitchRenderer : NativeViewRenderer<Switch, global::Android.Widget.Switch> { }
	public class ListViewRenderer : NativeViewRenderer<ListView, global::Android.Widget.ListView> { }
	public class ProgressBarRenderer : NativeViewRenderer<ProgressBar, global::Android.Widget.ProgressBar> { }
	public class WebViewRenderer : NativeViewRenderer<WebView, global::Android.Webkit.WebView> { }

	public static class ColorExtensions
	{
		public static AColor ToAndroid (this Color self)
		{
			if (self.IsDefault)
				return default (AColor);
			return new AColor ((byte)(255 * self.R), (byte)(255 * self.G), (byte)(255 * self.B), (byte)(255 * self.A));
		}
	}
}
