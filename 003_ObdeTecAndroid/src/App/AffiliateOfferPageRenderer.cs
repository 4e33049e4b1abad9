/*
 * Renderer for the affiliate offer page that sets the message icon in the action bar. It gives the
 * page a delegate that shows text in the notification panel, with the part written between square
 * brackets as the highlighted span.
 */
using System;
using Android.App;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using System.Collections.Generic;

[assembly: ExportRenderer(typeof(ObdeTec.AffiliateOfferPage), typeof(ObdeTec.Android.App.AffiliateOfferPageRenderer))]

namespace ObdeTec.Android.App
{
	public class AffiliateOfferPageRenderer : PageRendererWithNotifcationPanel
	{
		public AffiliateOfferPageRenderer()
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

			(e.NewElement as AffiliateOfferPage).ShowNotifcationPanel = new Action<string>(ShowNotifcationPanel);
		}

		/// <summary>
		/// Drops every '[' and ']' and records the length of the stripped text at each one. For
		/// example, "Earn [$5] now" becomes "Earn $5 now" with spans 5 and 7. The message needs at
		/// least two brackets for spans[0] and spans[1] to exist.
		/// </summary>
		void ShowNotifcationPanel(string message)
		{
			string strippedMessage = string.Empty;
			List<int> spans = new List<int>();

			for (int i = 0; i < message.Length; i++)
			{
				char c = message[i];
				if (c == '[' || c == ']')
				{
					spans.Add(strippedMessage.Length);
				}
				else
					strippedMessage += c;
			}
			// Only the first two bracket positions are used, as the span start and end.
			ShowNotifcationPanel(strippedMessage, spans[0], spans[1]);

		}
	}
}
