/*
 * Sets the replay-alert icon in the action bar when the page element changes. Unlike most
 * renderers here, it does not set the icon again when the view becomes visible.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using ObdeTec;
using ObdeTec.Android;
using ObdeTec.Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using TermsConditionsPollfishPage = ObdeTec.TermsConditionsPollfishPage;

[assembly: ExportRenderer(typeof(TermsConditionsPollfishPage), typeof(TermsConditionsPollfishPageRenderer))]

namespace ObdeTec.Android.App
{
	public class TermsConditionsPollfishPageRenderer : PageRenderer
	{
		public TermsConditionsPollfishPageRenderer() { }

		protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged(e);

			var activity = Context as Activity;
			activity.ActionBar.SetIcon(Resource.Drawable.ic_replay_alert);
		}
	}
}
