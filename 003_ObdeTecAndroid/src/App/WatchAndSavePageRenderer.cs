/*
 * Adapts the Xamarin.Forms watch-and-save page for Android. When the page is attached, it gives
 * the page its Android-side callbacks and keeps a closure that redisplays the page's data. Each
 * time the view becomes visible, it reapplies the title font. If a watched-video credit is
 * pending, it also clears the flag, waits half a second, shows a thanks banner in the notification
 * panel with the amount highlighted, logs the credit and refreshes the page. The banner's like and
 * dislike buttons each record a remote metric.
 */
using System;
using ObdeTec.Data;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ObdeTec.Android.App;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Android.Graphics;
using System.Diagnostics;
using Activity = Android.App.Activity;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Style;
using Android.Content;

[assembly: ExportRenderer(typeof(ObdeTec.WatchAndSavePage), typeof(ObdeTec.Android.App.WatchAndSavePageRenderer))]

namespace ObdeTec.Android.App
{
    public class WatchAndSavePageRenderer : PageRendererWithNotifcationPanel
    {
        Action displayData;

        public WatchAndSavePageRenderer ()
        {
        }
           
        /// <summary>
        /// Nothing is wired when the page is detached (null new element). The callbacks and the
        /// displayData closure set here are what the page and ShowVideoWatched call later, so this
        /// must run before the view first becomes visible.
        /// </summary>
        protected override void OnElementChanged (ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged (e);
            if (e.NewElement == null)
                return;

            var activity = this.Context as Activity;
            activity.ActionBar.SetIcon (Resource.Drawable.ic_launcher);
            actionBarIconResId = Resource.Drawable.ic_launcher;

            WatchAndSavePage watch = e.NewElement as WatchAndSavePage;
            watch.showAdvertCallback = this.HandleShowAd;
            watch.showAirPlaneModeSettings = this.HandleShowAirPlaneModeSettings;
            watch.resetFont = this.HandleResetFont;
            watch.dataUsagePrompt = this.DataUsagePromptAsync;

            displayData = () => watch.DisplayData ();
        }
           
        /// <summary>
        /// Only a change to Visible acts, so each return to the page checks for a pending credit
        /// and reapplies the title font.
        /// </summary>
        protected override void OnVisibilityChanged (global::Android.Views.View view, ViewStates state)
        {
            base.OnVisibilityChanged (view, state);

            if (state == ViewStates.Visible) {
                ShowVideoWatched ();
                HandleResetFont ();
            }
        }

        void HandleShowAd ()
        {
        }

        /// <summary>
        /// Show the earned amount in the notification panel
        /// </summary>
        /// <param name="line1">First line.</param>
        /// <param name="span_start">Start of the highlighted span.</param>
        /// <param name="span_end">End of the highlighted span.</param>
        /// <param name="line2">Second line.</param>
        void HandleShowEarned (string line1, int span_start, int span_end, string line2)
        {
            var activity = this.Context as Activity;

            // The panel is shown through RunOnUiThread because this is reached from the delay
            // continuation in ShowVideoCredit, which need not run on the UI thread.
            activity.RunOnUiThread(() =>
                {

                    var contentArea = (FrameLayout)activity.FindViewById(global::Android.Resource.Id.Content);
                    this.notificationPanel.Show(contentArea.Height, line1, span_start, span_end, line2, this.LikePressed, this.DislikePressed);
                });
        }

        void HandleResetFont()
        {
            var activity = this.Context as Activity;

            // If the layout holds no view with that id, the font is left unchanged.
            var titleView = activity.FindViewById<TextView>(SplashActivity.titleId);
            if (titleView != null)
                titleView.SetTypeface(ObdeTec.Android.App.FontManager.Instance().GetTypeFace(AppConstants.FontStagWebMedium),TypefaceStyle.Bold);
        }

        void HandleShowAirPlaneModeSettings()
        {
            var activity = this.Context as Activity;
            activity.StartActivity(new Intent(global::Android.Provider.Settings.ActionAirplaneModeSettings));
        }

        /// <summary>
        /// Bound to the banner's buttons in HandleShowEarned. It and DislikePressed send the same
        /// metric name and differ only in the JSON status.
        /// </summary>
        void LikePressed()
        {
            ClientLog.Instance().RecordMetric(AppConstants.MetricCommericalStatus, "{\"status\":\"liked\"}", Metric.eFlags.Remote);
        }

        void DislikePressed()
        {
            ClientLog.Instance().RecordMetric(AppConstants.MetricCommericalStatus, "{\"status\":\"disliked\"}", Metric.eFlags.Remote);
        }
           
        /// <summary>
        /// Being async void, callers such as OnVisibilityChanged do not wait for the delay or the
        /// banner.
        /// </summary>
        public async void ShowVideoWatched()
        {
            if (ObdeTec.App.VideoWatchedCredit) {

                // Clearing the flag before the wait keeps a later visibility change, even one
                // within the half second, from crediting the same video twice.
                ObdeTec.App.VideoWatchedCredit = false;

                // The credit banner waits half a second after the page becomes visible.
                await Task.Delay(500).ContinueWith(this.ShowVideoCredit);

                 // Runs after the banner is queued and the credit logged, refreshing the page
                 // through the closure set in OnElementChanged.
                 this.displayData();
            }
        }

        /// <summary>
        /// Turns the dialog into a Task: one of the two buttons completes the TaskCompletionSource.
        /// SetCancelable(false) stops back presses and outside taps from dismissing the dialog,
        /// which would leave the task pending.
        /// </summary>
        private Task<bool> DataUsagePromptAsync(string title,string message,string positiveButtonText,string negativeButtonText)
        {
            var tcs = new TaskCompletionSource<bool> ();
            var activity = this.Context as Activity;

            activity.RunOnUiThread (() => {

                LayoutInflater factory = LayoutInflater.FromContext(this.Context);
                global::Android.Views.View view = factory.Inflate(Resource.Layout.DataUsage, null);   
                var userCheck = view.FindViewById<global::Android.Widget.CheckBox>(Resource.Id.user_allow_cellular_data);

                new AlertDialog.Builder (this.Context).SetMessage (message).SetView(view)
                    .SetTitle (title)
                    .SetPositiveButton (positiveButtonText, delegate (object o, DialogClickEventArgs e) {

                        // Only the positive button stores the checkbox choice, saving it before
                        // the task completes with true. The negative button saves nothing.
                        AppData data = ObdeTecDatabase.Instance().GetAppData();
                        data.AllowGPRSDataUsage = userCheck.Checked;
                        ObdeTecDatabase.Instance().SaveAppData(data);
                        tcs.SetResult (true);
                    })
                    .SetNegativeButton (negativeButtonText, delegate (object o, DialogClickEventArgs e) {
                        tcs.SetResult (false);
                    })
                    .SetCancelable (false)
                    .Show();
            });

            return tcs.Task;
        }

        void ShowVideoCredit(Task t)
        {
            Rules rule = ObdeTecDatabase.Instance().GetRules();

            // The highlight covers only the amount. For example, a 20-character thanks text and a
            // 5-character amount give a span from 20 to 25 of line one.
            int indexStart = AppConstants.StrThanksForWatching.Length;
            string stringPrefix = AppConstants.StrThanksForWatching + Utils.GetStringFromAmount(rule.VideoCredit);
            int indexEnd = stringPrefix.Length;

            HandleShowEarned(stringPrefix, indexStart,indexEnd,AppConstants.StrWhatDidYouThink);

            // Adds the same rule value that the banner displayed to the logged video total.
            ClientLog.Instance().IncrementVideoAmount(rule.VideoCredit);
        }
    }

}
