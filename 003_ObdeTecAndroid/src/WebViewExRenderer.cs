/*
 * Renders WebViewEx on Android with a two-way JavaScript bridge. A WebViewJI object is exposed to
 * the page under the name "WebViewJI", and the element's JavaScriptLoadRequested and GetUrl are
 * wired to this renderer. An injection request first loads a script defining Native(action, data),
 * then the requested script. A page call to Native sends JSON through WebViewJI.Call to the
 * element's MessageReceived. Handlers are moved off the old element on every element change and
 * removed on dispose.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.App;
using Android.Content;
using Android.Webkit;
using Java.Interop;

[assembly: ExportRenderer(typeof(ObdeTec.WebViewEx), typeof(ObdeTec.Android.WebViewExRenderer))]

namespace ObdeTec.Android
{
	/// <summary>
	/// Web view ex renderer.
	/// </summary>
	public class WebViewExRenderer : WebViewRenderer
	{

		/// <summary>
		/// Defines a global Native function in the page. For example, Native("save", {x:1}) sends
		/// the string {"a":"save","d":{"x":1}} to WebViewJI.call.
		/// </summary>
		private const string NativeFunction = "function Native(action, data)" +
			"{" +
			"WebViewJI.call(JSON.stringify({ a: action, d: data }));" +
			"}";

		/// <summary>
		/// Initializes a new instance of the <see cref="ObdeTec.Android.WebViewExRenderer"/> class.
		/// </summary>
		public WebViewExRenderer()
		{
		}
		/// <summary>
		/// Raises the element changed event.
		/// </summary>
		/// <param name="e">E.</param>
		protected override void OnElementChanged (ElementChangedEventArgs<Xamarin.Forms.WebView> e)
		{
			base.OnElementChanged (e);
			if (Control != null) {
				// The exposed name "WebViewJI" must match the object NativeFunction calls.
				Control.AddJavascriptInterface (new WebViewJI (this), "WebViewJI");
			}
			var webViewEx = e.OldElement as WebViewEx;
			// The old element is unbound before the new one is bound, so no event handler keeps
			// pointing at this renderer from a detached element.
			Unbind (webViewEx);
			Bind ();
		}
		/// <summary>
		/// Dispose the specified disposing.
		/// </summary>
		/// <param name="disposing">If set to <c>true</c> disposing.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && Element != null) {
				var webViewEx = Element as WebViewEx;
				Unbind (webViewEx);
			}
			base.Dispose (disposing);
		}
		/// <summary>
		/// Bind this instance.
		/// </summary>
		private void Bind()
		{
			if (Element != null) {
				var webViewEx = Element as WebViewEx;
				// Plain assignment replaces any delegate the element already held, while GetUrl
				// below is added to the existing list.
				webViewEx.JavaScriptLoadRequested = OnInjectRequest;
				webViewEx.GetUrl += GetUrl; 
			}
		}
		/// <summary>
		/// Unbind the specified webViewEx.
		/// </summary>
		/// <param name="webViewEx">Web view ex.</param>
		private void Unbind(WebViewEx webViewEx)
		{
			if (webViewEx != null) {
				webViewEx.JavaScriptLoadRequested -= OnInjectRequest;
				webViewEx.GetUrl -= GetUrl; 
			}
		}
			
		/// <summary>
		/// Raises the inject request event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="script">Script.</param>
		private void OnInjectRequest (object sender, string script)
		{
			Inject (script);
		}
		/// <summary>
		/// Inject the specified script.
		/// </summary>
		/// <param name="script">Script.</param>
		private void Inject(string script)
		{
			if (Control != null)
			{
				// NativeFunction is loaded first so the requested script can already call Native.
				Control.LoadUrl (string.Format("javascript: {0}", NativeFunction));
				Control.LoadUrl (string.Format("javascript: {0}", script));
			}
		}
		/// <summary>
		/// Gets the URL.
		/// </summary>
		/// <returns>The URL.</returns>
		private string GetUrl()
		{
			if (Control != null)
			{
				return Control.Url;
			}
			// Without a native control there is no URL, so null is returned.
			return null;
		}

		/// <summary>
		/// We really only need a receiver for cross-platform support, but hey.
		/// </summary>
		public class WebViewJI : Java.Lang.Object
		{
			/// <summary>
			/// Weak reference to this webview
			/// </summary>
			private readonly WeakReference<WebViewExRenderer> webHybrid;
			/// <summary>
			/// Initializes a new instance of the <see cref="ObdeTec.Android.WebViewExRenderer.WebViewJI"/> class.
			/// </summary>
			/// <param name="webHybrid">Web hybrid.</param>
			public WebViewJI(WebViewExRenderer webHybrid)
			{
				this.webHybrid = new WeakReference<WebViewExRenderer>(webHybrid);
			}
			/// <summary>
			/// Call the specified message.
			/// </summary>
			/// <param name="message">Message.</param>
			[JavascriptInterface]
			[Export("call")]
			public void Call(string message)
			{
				WebViewExRenderer hybridRef;
				// If the renderer has already been collected, the message is dropped silently.
				if (webHybrid != null && webHybrid.TryGetTarget(out hybridRef))
				{
					var element = hybridRef.Element as WebViewEx;
					element.MessageReceived(message);
				} 
			}
		}
	}
}
