/*
 * Hosts the Xamarin.Forms app in a single portrait, single-task Android activity and passes
 * platform events into the shared App's static state. OnCreate sets up the IoC resolver once and
 * initializes Forms. It then stores any deep-link path from the launching intent in
 * App.RequestNavigateToPage, builds and loads the App, registers a local broadcast receiver that
 * can close the activity, and asks for location permission. Each resume clears notifications,
 * marks the app as in the foreground and awaits App navigation, and pause clears that flag. Back
 * and Up follow App.FinishOnBack, and the survey SDK callbacks are forwarded to the PollfishHelper
 * singleton.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Android.Locations;
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Device;
using XLabs.Forms;
using Android.Util;
using System.Net.Http;
using PollFishSDK;

[assembly: Dependency(typeof(XLabs.Platform.Services.Geolocation.Geolocator))]

namespace ObdeTec.Android.App
{
    /// <summary>
    /// SingleTask makes a running instance receive later launch intents through OnNewIntent, so no
    /// second activity is created. ClearTaskOnLaunch clears the task down to this root activity
    /// whenever the app is relaunched from the home screen.
    /// </summary>
    [Activity(
        Label = "ObdeTec",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
        LaunchMode = global::Android.Content.PM.LaunchMode.SingleTask,
        ClearTaskOnLaunch = true)]
    public class FormsActivity : XFormsApplicationDroid
        , PollFishSDK.Interfaces.IPollfishSurveyCompletedListener
        , PollFishSDK.Interfaces.IPollfishSurveyReceivedListener
        , PollFishSDK.Interfaces.IPollfishUserNotEligibleListener
        , PollFishSDK.Interfaces.IPollfishSurveyNotAvailableListener
        , PollFishSDK.Interfaces.IPollfishClosedListener

    {
        DataUsageView dataUsageView;
        /// <summary>
        /// Kept in a field so OnDestroy can unregister the same instance that OnCreate registered.
        /// </summary>
        MessageReciever finishReceiver;

        /// <summary>
        /// Request code sent with both permission requests in GetLocationCompatAsync.
        /// </summary>
        const int RequestLocationId = 0;

        /// <summary>
        /// Both location permissions are requested together, but only the fine one is checked
        /// before asking.
        /// </summary>
        readonly string[] PermissionsLocation =
        {
            Manifest.Permission.AccessCoarseLocation,
            Manifest.Permission.AccessFineLocation
        };

        /// <summary>
        /// Converts density-independent pixels to physical pixels for this display. For example, 16
        /// dp at density 2.0 gives 32, and the cast truncates any fraction toward zero.
        /// </summary>
        private int toPx(int v)
        {
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, v, Resources.DisplayMetrics);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Portrait;
            Title = AppConstants.StrObdeTec;

            // Resolver state is static and outlives the activity, so this guard stops the resolver
            // being replaced when the activity is created again in the same process.
            if (!Resolver.IsSet)
            {
                this.SetIoc();
            }
            // Forms must be initialized before the App below is constructed and loaded.
            Forms.Init(this, bundle);

            var uri = Intent.Data;

            // Only an intent that carries a URI with a path requests a page. A plain launcher
            // intent has null Data and leaves the request untouched.
            if (uri != null && uri.Path != null)
            {
                ObdeTec.App.RequestNavigateToPage = uri.Path;
            }

            var app = new ObdeTec.App();

            app.SetStartupPage();

            // Lets shared code clear notifications through a static delegate on App.
            ObdeTec.App.ClearAllNotifcations = this.ClearAllNotifcations;

            LoadApplication(app);  

            // Listens only on the app-local broadcast bus for ActionSend. MessageReciever reads
            // the extras to decide whether to finish.
            var intentFilter = new IntentFilter(Intent.ActionSend);
            finishReceiver = new MessageReciever(this);
            LocalBroadcastManager.GetInstance(this).RegisterReceiver(finishReceiver, intentFilter);
            
            GetLocationCompatAsync();

            ObdeTecApplication.Instance().StartLockScreenIfStopped(this);
        }

        /// <summary>
        /// Safe to call from any thread, because the view update is posted to the UI thread and
        /// Android views may only be touched there.
        /// </summary>
        public void ShowDataUsage(string line1, string line2, string line3, string line4)
        {
            this.RunOnUiThread(() =>
            {
                dataUsageView.Update(line1, line2, line3, line4);
            });
        }

        /// <summary>
        /// First tries the web-search action in one fixed package. If nothing handles it,
        /// StartActivity throws ActivityNotFoundException and the assist action is tried instead,
        /// but only when some activity resolves it. A device with neither does nothing.
        /// </summary>
        void launchQuickSearch(Context context)
        {
            try
            {
                var intent = new Intent(Intent.ActionWebSearch);
                intent.SetPackage("com.google.android.googlequicksearchbox");
                this.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                var search = new Intent(Intent.ActionAssist);
                if (search.ResolveActivity(context.PackageManager) != null)
                {
                    context.StartActivity(search);
                }
            }
        }

        /// <summary>
        /// Cancels all notifications this app has posted. It runs on every resume and through
        /// App.ClearAllNotifcations.
        /// </summary>
        void ClearAllNotifcations()
        {
            var notificationManager = (global::Android.App.NotificationManager)GetSystemService(global::Android.Content.Context.NotificationService);
            notificationManager.CancelAll();
        }

        /// <summary>
        /// Maps IDevice to the current Android device and installs the container as the global
        /// XLabs resolver. The XFormsAppDroid instance is initialized with this activity but not
        /// kept.
        /// </summary>
        void SetIoc()
        {
            var resolverContainer = new SimpleContainer();
            var app = new XFormsAppDroid();

            app.Init(this);
            resolverContainer.Register<IDevice>(t => AndroidDevice.CurrentDevice);
            Resolver.SetResolver(resolverContainer.GetResolver());
        }

        /// <summary>
        /// Undoes the registrations from OnCreate. Detaching ShowDataUsage stops the tracker's
        /// event from calling into a destroyed activity, and the local receiver is removed.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            DataUsageTracker.Instance().UpdateUI -= ShowDataUsage;
            LocalBroadcastManager.GetInstance(this).UnregisterReceiver(finishReceiver);
        }

        /// <summary>
        /// Declared async void because it overrides a lifecycle method. The foreground flag is set
        /// before navigation is awaited, and this runs on every resume.
        /// </summary>
        protected async override void OnResume()
        {
            base.OnResume();
            ClearAllNotifcations();
            ObdeTec.App.AppInForeground = true;
            await ObdeTec.App.Application.NavigateToAsync();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Lets the screen turn off again while the app is in the background.
            this.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            ObdeTec.App.AppInForeground = false;
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // As in OnCreate; OnResume then navigates there.
            if (intent.Data != null && intent.Data.Path != null)
            {
                ObdeTec.App.RequestNavigateToPage = intent.Data.Path;
            }
        }

        /// <summary>
        /// Applies a bold typeface to the title view only when both the view and the font exist.
        /// Returning true lets the menu be shown.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);

            var titleView = FindViewById<TextView>(SplashActivity.titleId);
            if (titleView != null)
            {
                var typeface = FontManager.Instance().GetTypeFace(AppConstants.FontStagWebMedium);
                if (typeface != null)
                {
                    titleView.SetTypeface(typeface, global::Android.Graphics.TypefaceStyle.Bold);
                }
            }
            return true;
        }

        public override void OnBackPressed()
        {
            // When App.FinishOnBack is set, back closes the activity outright and skips the
            // default Forms back handling.
            if (ObdeTec.App.FinishOnBack)
            {
                Finish();
            }
            else
            {
                base.OnBackPressed();
            }
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The Up button follows the same FinishOnBack rule. After Finish it returns false
                // without calling base; otherwise control falls through to the base class.
                case global::Android.Resource.Id.Home:
                    if (ObdeTec.App.FinishOnBack)
                    {
                        Finish();
                        return false;
                    }
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Each survey callback only forwards to the PollfishHelper singleton, and the shortSurveys
        /// flag is not passed on.
        /// </summary>
        public void OnPollfishSurveyCompleted(bool shortSurveys, int surveyPrice)
        {
            PollfishHelper.Instance().OnSurveyCompleted(surveyPrice);
        }

        public void OnPollfishSurveyReceived(bool shortSurveys, int surveyPrice)
        {
            PollfishHelper.Instance().OnSurveyReceived(surveyPrice);
        }

        public void OnPollfishSurveyNotAvailable()
        {
            PollfishHelper.Instance().OnSurveyNotAvailable(); 
        }

        public void OnUserNotEligible()
        {
            PollfishHelper.Instance().OnUserNotEligible();
        }

        public void OnPollfishClosed()
        {
            PollfishHelper.Instance().OnSurveyClosed();
        }


        /// <summary>
        /// Returns at once when fine location is already granted. If Android says a rationale
        /// should be shown, a dialog offers to close the activity or repeat the request; otherwise
        /// the system request is made directly. The result arrives later from Android and is not
        /// returned here.
        /// </summary>
        void GetLocationCompatAsync()
        {
            if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.AccessFineLocation) == global::Android.Content.PM.Permission.Granted)
            {
                return;
            }

            if (ActivityCompat.ShouldShowRequestPermissionRationale(this, Manifest.Permission.AccessFineLocation))
            {
                var alert = new global::Android.App.AlertDialog.Builder(this);
                alert.SetTitle("Location access");
                alert.SetMessage("Location access is required");
                // Not cancelable, so the user must choose one of the two buttons.
                alert.SetCancelable(false);

                alert.SetNegativeButton(AppConstants.StrCancel, (sender, e) =>
                {
                    Finish();
                });

                alert.SetPositiveButton(AppConstants.StrSettings, (sender, e) =>
                {
                    ActivityCompat.RequestPermissions(this, PermissionsLocation, RequestLocationId);
                });

                alert.Show();
            }
            else
            {
                ActivityCompat.RequestPermissions(this, PermissionsLocation, RequestLocationId);
            }
        }

        /// <summary>
        /// Holds the activity so that a local broadcast can close it.
        /// </summary>
        internal class MessageReciever : BroadcastReceiver
        {
            private FormsActivity owner;

            public MessageReciever(FormsActivity owner)
            {
                this.owner = owner;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                Log.Info("MessageReciever", "Recieved");
                // A missing extra defaults to false, so a broadcast without Finish set to true is
                // only logged.
                var finish = intent.GetBooleanExtra("Finish", false);

                if (finish)
                {
                    owner.Finish();
                }
            }
        }
    }
}
