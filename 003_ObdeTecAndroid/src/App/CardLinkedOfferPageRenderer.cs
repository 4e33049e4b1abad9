/*
 * Renderer for the card-linked offer page that sets the message icon in the action bar. It gives
 * the page a delegate that shows plain text in the notification panel. The text has no highlighted
 * span, because start and end are both 0.
 */
using System;
using Android.App;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(ObdeTec.CardLinkedOfferPage), typeof(ObdeTec.Android.App.CardLinkedOfferPageRenderer))]

namespace ObdeTec.Android.App
{
	public class CardLinkedOfferPageRenderer : PageRendererWithNotifcationPanel
	{
		public CardLinkedOfferPageRenderer()
		{
		}

		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Page> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement == null)
				return;

			Activity activity = Context as Activity;
			activity.ActionBar.SetIcon(Resource.Drawable.message);
			actionBarIconResId = Resource.Drawable.message;

			(e.NewElement as CardLinkedOfferPage).ShowNotifcationPanel = new Action<string>(ShowNotifcationPanel);
		}

		void ShowNotifcationPanel(string message)
		{
			Activity activity = Context as Activity;
			activity.RunOnUiThread(() => {
				// The content frame height is read on the UI thread each time a message is shown,
				// not cached.
				FrameLayout mainView = activity.FindViewById(global::Android.Resource.Id.Content) as FrameLayout;
				notificationPanel.ShowThenHide(mainView.Height, message, 0, 0);
			});
		}
	}
}
