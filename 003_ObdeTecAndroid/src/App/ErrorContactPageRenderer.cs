/*
 * Renderer that gives the error contact page a delegate to close its hosting activity.
 */
using System;
using Android.App;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(ObdeTec.ErrorContactPage), typeof(ObdeTec.Android.App.ErrorContactPageRenderer))]

namespace ObdeTec.Android.App
{
	public class ErrorContactPageRenderer : PageRenderer
	{
		public ErrorContactPageRenderer()
		{
		}

		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Page> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement == null)
				return;

			(e.NewElement as ErrorContactPage).finish = new Action(Finish);
		}

		/// <summary>
		/// Finishes the Activity that holds this page, so the page goes away with it.
		/// </summary>
		void Finish()
		{
			Activity activity = Context as Activity;
			activity.Finish();
		}
	}
}
