/*
 * Keeps the alert icon in the activity's action bar for the savings page. The icon is set when the
 * element changes and again whenever the view becomes visible, because the other page renderers
 * put their own icons there.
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
using SavingsPage = ObdeTec.SavingsPage;

[assembly: ExportRenderer(typeof(SavingsPage), typeof(SavingsPageRenderer))]

namespace ObdeTec.Android.App
{
	public class SavingsPageRenderer : PageRenderer
	{
		public SavingsPageRenderer() { }
		/// <summary>
		/// There is no NewElement null check here, so the icon is also set when the element is
		/// removed.
		/// </summary>
		protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged(e);

			var activity = Context as Activity;
			activity.ActionBar.SetIcon(Resource.Drawable.ic_alert);
		}

		protected override void OnVisibilityChanged(global::Android.Views.View view, global::Android.Views.ViewStates state)
		{
			base.OnVisibilityChanged(view, state);
			if (state == ViewStates.Visible)
			{
				var activity = Context as Activity;
				activity.ActionBar.SetIcon(Resource.Drawable.ic_alert);
			}
			else if (state == ViewStates.Gone)
			{
			}
		}
	}
}
