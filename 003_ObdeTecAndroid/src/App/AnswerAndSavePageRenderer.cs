/*
 * Renderer for the answer-and-save page that drives Pollfish surveys. When the element is attached
 * it gives the page a callback to show a survey, records the content height, creates a 15-second
 * timer and initialises Pollfish. While the view is in a window, PollfishHelper messages are
 * turned into calls on the page. Received, not-available and not-eligible messages stop the timer;
 * if the timer elapses first, the page is told no survey is available. When a survey closes after
 * earning money, a thank-you panel is shown and Pollfish is set up again.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using ObdeTec.Data;

using PollFishSDK;

using Android.Content.Res;

using System.Timers;

[assembly: ExportRenderer(typeof(ObdeTec.AnswerAndSavePage), typeof(ObdeTec.Android.App.AnswerAndSavePageRenderer))]

namespace ObdeTec.Android.App
{
	public class AnswerAndSavePageRenderer : PageRendererWithNotifcationPanel
	{
		AnswerAndSavePage page;
		/// <summary>
		/// Set by OnSurveyCompleted, then read and reset to 0 by OnSurveyClosed, so the thanks
		/// panel appears once per earning survey.
		/// </summary>
		int amountEarnedFromSurvey = 0;
		Timer surveyTimeout;
		int viewHeight;

		public AnswerAndSavePageRenderer()
		{

		}

		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Page> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement == null)
				return;

			page = e.NewElement as AnswerAndSavePage;

            page.showSurveyCallback = new Action(HandleShowSurvey);

			Activity activity = Context as Activity;
			activity.ActionBar.SetIcon(Resource.Drawable.piggybank);
			actionBarIconResId = Resource.Drawable.piggybank;

			FrameLayout mainView = activity.FindViewById(global::Android.Resource.Id.Content) as FrameLayout;

			// The height is read once here and reused by OnSurveyClosed for the panel.
			viewHeight = mainView.Height;

			// The timer is only configured here; InitPollFish starts it, and only when no survey
			// is already available. It must exist before InitPollFish runs.
			surveyTimeout = new Timer();
			surveyTimeout.Elapsed += new ElapsedEventHandler(OnTimedEvent);
			surveyTimeout.Interval = 15000;

			InitPollFish();
		}

		protected override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();
			// Subscriptions last only while the view is attached to a window, and are removed in
			// OnDetachedFromWindow.
			MessagingCenter.Subscribe<PollfishHelper, int>(this, "OnSurveyCompleted", OnSurveyCompleted, null);
			MessagingCenter.Subscribe<PollfishHelper, int>(this, "OnSurveyReceived", OnSurveyReceived, null);
			MessagingCenter.Subscribe<PollfishHelper>(this, "OnSurveyNotAvailable", OnSurveyNotAvailable, null);
			MessagingCenter.Subscribe<PollfishHelper>(this, "OnUserNotEligible", OnUserNotEligible, null);
			MessagingCenter.Subscribe<PollfishHelper>(this, "OnSurveyClosed", OnSurveyClosed, null);
		}

		protected override void OnDetachedFromWindow()
		{
			base.OnDetachedFromWindow();
			MessagingCenter.Unsubscribe<PollfishHelper, int>(this, "OnSurveyCompleted");
			MessagingCenter.Unsubscribe<PollfishHelper, int>(this, "OnSurveyReceived");
			MessagingCenter.Unsubscribe<PollfishHelper>(this, "OnSurveyNotAvailable");
			MessagingCenter.Unsubscribe<PollfishHelper>(this, "OnUserNotEligible");
			MessagingCenter.Unsubscribe<PollfishHelper>(this, "OnSurveyClosed");
		}

		private void OnTimedEvent(System.Object source, System.Timers.ElapsedEventArgs e)
		{
			// The timer is stopped first so the not-available report happens once per start.
			surveyTimeout.Stop();
			page.PollfishSurveyNotAvailable();
		}

        void HandleShowSurvey()
        {
			ClientLog.Instance().RecordMetric(AppConstants.MetricStartedSurvey, "", Data.Metric.eFlags.LOG_TO_FLURRY);
			PollFishSDK.Main.PollFish.Show();
        }
        public void OnSurveyCompleted(PollfishHelper obj, int surveyPrice)
        {
			amountEarnedFromSurvey = surveyPrice;

			page.PollfishSurveyComplete(surveyPrice);
        }

        public void OnSurveyReceived(PollfishHelper obj, int surveyPrice)
        {
			surveyTimeout.Stop();
			page.PollfishSurveyReceived(surveyPrice);
        }

        public void OnSurveyNotAvailable(PollfishHelper obj)
        {
			surveyTimeout.Stop();
			page.PollfishSurveyNotAvailable();
        }

        public void OnUserNotEligible(PollfishHelper obj)
        {
			surveyTimeout.Stop();
			page.UserNotEligible();
        }

        public void OnSurveyClosed(PollfishHelper obj)
        {
			// Example: if part one is 10 characters and the amount text is 4, the highlighted span
			// runs from 10 to 14.
			if (amountEarnedFromSurvey > 0)
			{
				string message = AppConstants.StrThanksForCompleting_1;
				int span_start = message.Length;
				message = message + Utils.GetStringFromAmount(amountEarnedFromSurvey);
				int span_end = message.Length;
				message = message + AppConstants.StrThanksForCompleting_2;
				Activity activity = Context as Activity;
				activity.RunOnUiThread(() => {
					notificationPanel.ShowThenHide(viewHeight, message, span_start, span_end);
				});
			}
			// Pollfish is set up again whether or not anything was earned, so a later survey can
			// load.
			InitPollFish();

			amountEarnedFromSurvey = 0;
        }

		void InitPollFish()
		{
			// Initialisation and the timeout are skipped while the helper already reports a survey
			// available.
			if(!PollfishHelper.Instance().IsSurveyAvailable())
			{
				Device.BeginInvokeOnMainThread(() => {

					Activity activity = Context as Activity;
					PollFishSDK.Main.PollFish.CustomInit(activity, BuildConfig.PollFishKey, PollFishSDK.Constants.Position.BottomRight, 65);
					// The survey is hidden right after init, so it only appears through
					// HandleShowSurvey.
					PollFishSDK.Main.PollFish.Hide();
					surveyTimeout.Start();
				});
			}
		}

		/// <summary>
		/// Hides the soft keyboard for the focused view. It does nothing when no view has focus,
		/// and any exception is swallowed.
		/// </summary>
		public void CloseKeyboard()
		{
			try
			{
				Activity activity = Context as Activity;
				if (activity.CurrentFocus != null)
				{
					global::Android.Views.InputMethods.InputMethodManager inputMethodManager = (global::Android.Views.InputMethods.InputMethodManager)activity.GetSystemService(global::Android.Content.Context.InputMethodService);
					inputMethodManager.HideSoftInputFromWindow(activity.CurrentFocus.WindowToken, global::Android.Views.InputMethods.HideSoftInputFlags.NotAlways);
				}
			}
			catch (Exception )
			{

			}
		}
	}
}
