/*
 * Hosts the shared App on its intro page in a portrait activity and styles the title view with a
 * font loaded straight from assets. Pressing back hands a canceled result to the caller.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Util;
using Android.Graphics;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;


namespace ObdeTec.Android.App
{
    [Activity(Label = "")]
    public class IntroActivity : FormsApplicationActivity
    {

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Portrait;

            var titleView = FindViewById<TextView>(SplashActivity.titleId);

            titleView.SetTypeface(global::Android.Graphics.Typeface.CreateFromAsset(this.Assets, AppConstants.FontStagWebMedium), global::Android.Graphics.TypefaceStyle.Bold);

            var app = new ObdeTec.App();

            app.SetIntroPage();

            LoadApplication(app);
        }

        public override void OnBackPressed()
        {
            // Setting Canceled before finishing lets a caller that started this activity for a
            // result tell that the intro was left with back.
            SetResult(Result.Canceled);
            Finish();
        }
    }
}
