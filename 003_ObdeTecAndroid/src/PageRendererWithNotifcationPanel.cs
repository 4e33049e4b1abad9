/*
 * Base renderer that lays a NotificationPanel over the activity's content FrameLayout and keeps it
 * attached only while the page is visible. Subclasses set actionBarIconResId, which is applied
 * each time the view becomes visible. They call ShowNotifcationPanel to display a message sized to
 * the container's height.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ObdeTec;
using ObdeTec.Android.App;
using Java.Lang;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace ObdeTec.Android
{
	public class PageRendererWithNotifcationPanel : PageRenderer
	{
		protected NotificationPanel notificationPanel;
		/// <summary>
		/// Zero until a subclass assigns it in its own OnElementChanged, which runs after this base
		/// method.
		/// </summary>
		protected int actionBarIconResId;

		public PageRendererWithNotifcationPanel() { }

		protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged(e);
			var activity = Context as Activity;
			var pageContainer = (FrameLayout)activity.FindViewById(global::Android.Resource.Id.Content);

			// One panel per renderer: later element changes reuse it instead of adding a second
			// view.
			if (notificationPanel == null)
			{
				notificationPanel = new NotificationPanel(activity);
				pageContainer.AddView(notificationPanel);
			}
		}

		protected override void OnVisibilityChanged(global::Android.Views.View view, ViewStates state)
		{
			base.OnVisibilityChanged(view, state);
			var activity = this.Context as Activity;

			if (state == ViewStates.Visible)
			{
				activity.ActionBar.SetIcon(actionBarIconResId);

				// Becoming Gone removes the panel, so on return it is reset and added back. The
				// Parent check prevents adding it twice while it is still attached.
				if (notificationPanel.Parent == null)
				{
					var pageContainer = (FrameLayout)activity.FindViewById(global::Android.Resource.Id.Content);
					notificationPanel.Reset();
					pageContainer.AddView(notificationPanel);
				}
			}
			else if (state == ViewStates.Gone)
			{
				var pageContainer = (FrameLayout)activity.FindViewById(global::Android.Resource.Id.Content);
				pageContainer.RemoveView(notificationPanel);
			}
		}

		protected void ShowNotifcationPanel(string message, int spanStart, int spanEnd)
		{
			var activity = Context as Activity;
			// Marshalled to the UI thread so callers on any thread can show a message.
			activity.RunOnUiThread(() =>
			{
				var pageContainer = (FrameLayout) activity.FindViewById(global::Android.Resource.Id.Content);
				notificationPanel.ShowThenHide(pageContainer.Height, message, spanStart, spanEnd);
			});
		}

	}
}
