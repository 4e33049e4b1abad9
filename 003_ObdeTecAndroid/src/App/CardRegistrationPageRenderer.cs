/*
 * Renderer for the card registration page that puts the message drawable in the action bar. It
 * lets the page show notification text through a delegate. The delegate runs on the UI thread,
 * sizes the panel from the current content frame height, and highlights nothing, because span
 * start and end are 0.
 */
using Android.App;
using Android.Widget;

using ObdeTec.Android;

using Xamarin.Forms.Platform.Android;
using System;
using Xamarin.Forms;
using System.Timers;

[assembly: ExportRenderer(typeof(ObdeTec.CardRegistrationPage), typeof(ObdeTec.Android.App.CardRegistrationPageRenderer))]

namespace ObdeTec.Android.App
{
	public class CardRegistrationPageRenderer : PageRendererWithNotifcationPanel
	{
		public CardRegistrationPageRenderer()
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

			(e.NewElement as CardRegistrationPage).ShowNotifcationPanel = new Action<string>(ShowNotifcationPanel);
		}

		void ShowNotifcationPanel(string message)
		{
			Activity activity = Context as Activity;
			activity.RunOnUiThread(() => {
				FrameLayout mainView = activity.FindViewById(global::Android.Resource.Id.Content) as FrameLayout;
				notificationPanel.ShowThenHide(mainView.Height, message, 0, 0);
			});
		}
	}
}
