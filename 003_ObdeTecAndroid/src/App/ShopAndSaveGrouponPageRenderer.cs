/*
 * Gives this shop-and-save page the gift-alert icon in the action bar. The icon is set on element
 * change and set again each time the view becomes visible, restoring it after another page has
 * replaced it.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using ObdeTec;
using ObdeTec.Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ShopAndSaveGrouponPage = ObdeTec.ShopAndSaveGrouponPage;

[assembly: ExportRenderer(typeof(ShopAndSaveGrouponPage), typeof(ShopAndSaveGrouponPageRenderer))]

namespace ObdeTec.Android.App
{
	public class ShopAndSaveGrouponPageRenderer : PageRenderer
	{
		public ShopAndSaveGrouponPageRenderer() { }
		/// <summary>
		/// There is no NewElement null check, so the icon is also set when the element is removed.
		/// </summary>
		protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged(e);

			var activity = Context as Activity;
			activity.ActionBar.SetIcon(Resource.Drawable.ic_gift_alert);
		}

		protected override void OnVisibilityChanged(global::Android.Views.View view, global::Android.Views.ViewStates state)
		{
			base.OnVisibilityChanged(view, state);
			if (state == ViewStates.Visible)
			{
				var activity = Context as Activity;
				activity.ActionBar.SetIcon(Resource.Drawable.ic_gift_alert);
			}
			else if (state == ViewStates.Gone)
			{
			}
		}
	}
}
