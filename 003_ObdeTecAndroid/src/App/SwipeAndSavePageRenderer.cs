/*
 * Renderer for the swipe-and-save page. It shows the swipe-alert icon and gives the page a
 * showFakeLockScreen delegate. The icon is set when a page is attached and restored whenever the
 * view becomes visible. The delegate opens the FakeLockScreen activity on top of the current one.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using ObdeTec;
using ObdeTec.Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using SwipeAndSavePage = ObdeTec.SwipeAndSavePage;

[assembly: ExportRenderer(typeof(SwipeAndSavePage), typeof(SwipeAndSavePageRenderer))]

namespace ObdeTec.Android.App
{
	public class SwipeAndSavePageRenderer : PageRenderer
	{
		public SwipeAndSavePageRenderer() { }

		protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged(e);
			// On detach there is no page to wire, so the delegate and icon are skipped.
			if (e.NewElement == null)
				return;

			SwipeAndSavePage page = e.NewElement as SwipeAndSavePage;
			page.showFakeLockScreen = new Action(ShowFakeLockScreen);

			var activity = Context as Activity;
			activity.ActionBar.SetIcon(Resource.Drawable.ic_swipe_alert);
		}


		protected override void OnVisibilityChanged(global::Android.Views.View view, global::Android.Views.ViewStates state)
		{
			base.OnVisibilityChanged(view, state);
			if (state == ViewStates.Visible)
			{
				var activity = Context as Activity;
				activity.ActionBar.SetIcon(Resource.Drawable.ic_swipe_alert);
			}
			else if (state == ViewStates.Gone)
			{
			}
		}

		public void ShowFakeLockScreen()
		{
			var activity = Context as Activity;
			// An explicit intent built from the hosting activity targets the FakeLockScreen
			// activity class directly.
			var intent = new Intent(activity, typeof(FakeLockScreen));
			activity.StartActivity(intent);
		}

	}
}
