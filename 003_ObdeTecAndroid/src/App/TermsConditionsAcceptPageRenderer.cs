/*
 * Renderer for the terms-acceptance page. It sets the alert icon and gives the page three platform
 * actions: opening the airplane-mode settings screen, disabling the action bar's home button, and
 * cancelling two app notifications. Nothing is wired when the renderer is detached from its
 * element.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using ObdeTec;
using ObdeTec.Android;
using ObdeTec.Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using TermsConditionsAcceptPage = ObdeTec.TermConditionsAcceptPage;

[assembly: ExportRenderer(typeof(TermsConditionsAcceptPage), typeof(TermsConditionsAcceptPageRenderer))]

namespace ObdeTec.Android.App
{
	public class TermsConditionsAcceptPageRenderer : PageRenderer
	{
		public TermsConditionsAcceptPageRenderer() { }

		protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement == null)
				return;

			var activity = Context as Activity;
			activity.ActionBar.SetIcon(Resource.Drawable.ic_alert);

			TermConditionsAcceptPage termConditions = e.NewElement as TermConditionsAcceptPage;
			termConditions.showAirPlaneModeSettings = new Action(HandleShowAirPlaneModeSettings);
			termConditions.setHomeEnabledFalse = new Action(HandleSetHomeEnabledFalse);
			termConditions.clearNotifcations = new Action(HandleClearNotifcations);
		}

		void HandleShowAirPlaneModeSettings()
		{
			var activity = Context as Activity;
			activity.StartActivity(new Intent(global::Android.Provider.Settings.ActionAirplaneModeSettings));
		}

		void HandleSetHomeEnabledFalse()
		{
			var activity = Context as Activity;
			activity.ActionBar.SetHomeButtonEnabled(false);
		}

		void HandleClearNotifcations()
		{
			// The notification manager comes from the application context rather than the
			// activity. Each Cancel removes the notification posted under that id, if one is
			// showing.
			var manager = (NotificationManager) global::Android.App.Application.Context.GetSystemService(Context.NotificationService);
			manager.Cancel(ObdeTec.App.UPGRADE_AVAILABLE_NOTIFICATION);
			manager.Cancel(ObdeTec.App.UPDATED_NOTIFICATION);
		}
	}
}
