/*
 * Renderer for the earnings page whose only work is to set the money drawable as the action bar
 * icon when the page element changes.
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


[assembly: ExportRenderer(typeof(ObdeTec.EarningsPage), typeof(ObdeTec.Android.App.EarningsPageRenderer))]

namespace ObdeTec.Android.App
{
	public class EarningsPageRenderer : PageRenderer
	{
		public EarningsPageRenderer() 
		{ 
		}


		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Page> e)
		{
			base.OnElementChanged(e);

			// Unlike the intro renderer, the icon is not set again when the view becomes visible.
			Activity activity = Context as Activity;
			activity.ActionBar.SetIcon(Resource.Drawable.money);
		}
	}
}
