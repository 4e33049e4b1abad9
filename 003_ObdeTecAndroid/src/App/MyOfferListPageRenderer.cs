/*
 * Renderer for the offer list page. It adds the notification panel through its base class, shows
 * the gift-alert icon, and gives the page a one-argument ShowNotifcationPanel delegate.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using ObdeTec;
using ObdeTec.Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using MyOfferListPage = ObdeTec.MyOfferListPage;

[assembly: ExportRenderer(typeof(MyOfferListPage), typeof(MyOfferListPageRenderer))]

namespace ObdeTec.Android.App
{
	public class MyOfferListPageRenderer : PageRendererWithNotifcationPanel
	{
		public MyOfferListPageRenderer() { }

		protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement == null)
				return;

			// The icon is set now and also stored in actionBarIconResId, which the base class
			// re-applies each time the page becomes visible.
			var activity = Context as Activity;
			activity.ActionBar.SetIcon(Resource.Drawable.ic_gift_alert);
			actionBarIconResId = Resource.Drawable.ic_gift_alert;

			MyOfferListPage page = e.NewElement as MyOfferListPage;
			page.ShowNotifcationPanel = new Action<string>(ShowNotifcationPanel);
		}

		void ShowNotifcationPanel(string message)
		{
			// Forwards with both span bounds set to 0.
			ShowNotifcationPanel(message, 0, 0);
		}

	}
}
