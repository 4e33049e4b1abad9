/*
 * Renderer for the about page that sets the aboutwhite drawable as the action bar icon when the
 * page element is attached. It sets the icon again each time the view becomes visible, so the
 * about icon comes back after another page has changed it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;

using ObdeTec.Android.App;

using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using Xamarin.Forms;

using WebViewLib = Android.Webkit;

[assembly: ExportRenderer(typeof(ObdeTec.AboutPage), typeof(ObdeTec.Android.App.AboutPageRenderer))]

namespace ObdeTec.Android.App
{
	public class AboutPageRenderer : PageRenderer
	{
		public AboutPageRenderer()
		{
		}


		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Page> e)
		{
			base.OnElementChanged(e);

			// The as cast gives null if the renderer's Context is not an Activity, so this code
			// needs an Activity host.
			Activity activity = Context as Activity;
			activity.ActionBar.SetIcon(Resource.Drawable.aboutwhite);
		}


		protected override void OnVisibilityChanged(global::Android.Views.View view, ViewStates state)
		{
			base.OnVisibilityChanged(view, state);

			// Only the Visible state resets the icon; the Gone branch does nothing.
			if (state == ViewStates.Visible)
			{
				Activity activity = Context as Activity;
				activity.ActionBar.SetIcon(Resource.Drawable.aboutwhite);
			}
			else if (state == ViewStates.Gone)
			{

			}
		}
	}
}
