/*
 * Renderer for the intro page that sets the money drawable as the action bar icon when the page
 * element is attached. It sets the icon again whenever the view becomes visible, so the intro page
 * shows that icon each time it returns to the screen.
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


[assembly: ExportRenderer(typeof(ObdeTec.IntroPage), typeof(ObdeTec.Android.App.IntroPageRenderer))]

namespace ObdeTec.Android.App
{
	public class IntroPageRenderer : PageRenderer
	{


		public IntroPageRenderer()
		{ 
		}


		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Page> e)
		{
			base.OnElementChanged(e);

			Activity activity = Context as Activity;
			activity.ActionBar.SetIcon(Resource.Drawable.money);

		}


		protected override void OnVisibilityChanged(global::Android.Views.View view, ViewStates state)
		{
			base.OnVisibilityChanged(view, state);

			// Only Visible resets the icon; the Gone branch is empty.
			if (state == ViewStates.Visible)
			{
				Activity activity = Context as Activity;
				activity.ActionBar.SetIcon(Resource.Drawable.money);
			}
			else if (state == ViewStates.Gone)
			{

			}
		}
	}
}
