/*
 * Shows the gift-alert icon in the action bar for the shop-and-save page. The icon is set once
 * when the element changes and again each time the view turns visible, so another page's icon does
 * not stay.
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
using ShopAndSavePage = ObdeTec.ShopAndSavePage;

[assembly: ExportRenderer(typeof(ShopAndSavePage), typeof(ShopAndSavePageRenderer))]

namespace ObdeTec.Android.App
{
	public class ShopAndSavePageRenderer : PageRenderer
	{
		public ShopAndSavePageRenderer() { }
		/// <summary>
		/// There is no NewElement null check, so this also runs when the element is removed.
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
