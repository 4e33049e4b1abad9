/*
 * Launch activity. It records any deep-link URI for later navigation and shows a blocking dialog
 * while airplane mode is on; otherwise it waits 600 ms before calling SplashEnd. SplashEnd keeps
 * polling every 600 ms while a database restore runs, then checks location, phone-state and
 * storage permissions, explaining and requesting any that are missing. Once all are granted,
 * StartApp checks Google Play services and a stored phone number, starts the background service,
 * records a launch metric and hands over to FormsActivity. Most refusal dialogs finish the
 * activity.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;

using ObdeTec.Data;

namespace ObdeTec.Android.App
{
    /// <summary>
    /// Single-task launcher whose intent filters also accept VIEW links with the jalvaria or http
    /// scheme on host deeplink.example; the link arrives in OnCreate as Intent.Data.
    /// </summary>
    [Activity(Theme = "@style/PageNoActionBar", MainLauncher = true, ClearTaskOnLaunch = true, Label = "ObdeTec", LaunchMode = LaunchMode.SingleTask)]
    [IntentFilter(new[] { Intent.ActionView },
        DataScheme = "jalvaria",
        DataHost = "deeplink.example",
        Categories = new[] { global::Android.Content.Intent.CategoryDefault, global::Android.Content.Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView },
            DataScheme = "http",
            DataHost = "deeplink.example",
            Categories = new[] { global::Android.Content.Intent.CategoryDefault, global::Android.Content.Intent.CategoryBrowsable })]
    public class SplashActivity : Activity, ActivityCompat.IOnRequestPermissionsResultCallback
    {
        // Id of the platform action bar title view, looked up in OnCreate and read by
        // TermsConditionsActivity to restyle that title. It stays 0 until a SplashActivity is
        // created, and GetIdentifier also gives 0 when the lookup finds nothing.
        public static int titleId = 0;

        // Recreated in every OnStart; its only job is to deliver the delayed tick that runs
        // SplashEnd.
        private ShowSplashHandler nextPageHandler;
        // Set while the airplane mode dialog is up; both its buttons finish the activity.
        private bool airplaneMode;

        // Request code sent with the permission request; OnRequestPermissionsResult does not
        // compare against it.
        private const int RequestPermissionId = 0;
        // Request code for Google's Play services error dialog, matched in OnActivityResult.
        public const int REQUEST_GOOGLE_PLAY_SERVICES = 1972;

        // Calls SplashEnd on the owning activity for every message, whatever it contains; the
        // delay chosen when sending is the only timing.
        private class ShowSplashHandler : Handler
        {
            private SplashActivity owner;

            public ShowSplashHandler(SplashActivity owner)
            {
                this.owner = owner;
            }
            public override void HandleMessage(global::Android.OS.Message msg)
            {
                base.HandleMessage(msg);

                owner.SplashEnd();
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            RequestedOrientation = ScreenOrientation.Portrait;

            SetContentView(Resource.Layout.SplashScreen);

            // The id is looked up in the framework's own resources rather than the app's, because
            // the title view belongs to the platform action bar.
            titleId = global::Android.Content.Res.Resources.System.GetIdentifier("action_bar_title", "id", "android");

            try
            {
                // The deep-link URI is stored as text for the shared app to navigate to later; any
                // exception here is swallowed so the launch goes on.
                if (this.Intent != null && this.Intent.Data != null)
                {
                    ObdeTec.App.RequestNavigateToPage = Intent.Data.ToString();
                }
            }
            catch (Exception e)
            {
            }

            // When the dialog is shown, airplaneMode is now true, which stops OnStart from
            // scheduling the splash tick.
            if (CheckAirplaneMode())
                return;
        }

        protected override void OnStart()
        {
            base.OnStart();

            nextPageHandler = new ShowSplashHandler(this);
            // SplashEnd runs 600 ms later. Every OnStart schedules a fresh tick, and OnStop drops
            // a pending one; none while the airplane mode dialog is up.
            if (!airplaneMode)
                nextPageHandler.SendEmptyMessageDelayed(0, 600); 
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Passing null removes every pending message, so no tick fires while the activity is
            // stopped; the next OnStart schedules a new one.
            nextPageHandler.RemoveCallbacksAndMessages(null);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        private bool CheckAirplaneMode()
        {
            // Any non-zero AirplaneModeOn value counts as on. Back and outside taps cannot dismiss
            // the dialog. Cancel finishes; Settings opens the airplane-mode settings and then
            // finishes.
            if (Settings.Global.GetInt(global::Android.App.Application.Context.ContentResolver, Settings.Global.AirplaneModeOn) != 0)
            {
                AlertDialog.Builder alertDialog = new AlertDialog.Builder(this);
                alertDialog.SetTitle(AppConstants.StrAirplanModeTitle);
                alertDialog.SetMessage(AppConstants.StrAirplanModeBody);
                alertDialog.SetCancelable(false);
                alertDialog.SetNegativeButton(AppConstants.StrCancel, (a, e) =>
                {
                    Finish();
                });
                alertDialog.SetPositiveButton(AppConstants.StrSettings, (a, e) =>
                {
                    StartActivity(new Intent(global::Android.Provider.Settings.ActionAirplaneModeSettings));
                    Finish();
                });
                alertDialog.Show();
                airplaneMode = true;
                return true;
            }
            return false;
        }

        // OK kills this app's whole process by its own pid, not only this activity.
        public void ShowExitAlert()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            AlertDialog dialog = alert.Create();
            dialog.SetTitle(AppConstants.StrNoSim);
            dialog.SetMessage(AppConstants.StrNeedSim);
            dialog.SetButton(AppConstants.StrOK, (s, EventArgs) =>
            {
                global::Android.OS.Process.KillProcess(global::Android.OS.Process.MyPid());
            });
            dialog.Show();
        }

        // Returns a task that completes when a button is pressed: true after a non-empty number is
        // saved, false for an empty entry or Exit. The field is prefilled with the stored number
        // unless it is 0. The background service is stopped before the number changes and started
        // again afterwards, so it restarts with the new value.
        private Task<bool> PromptPhoneNumber()
        {
            var tcs = new TaskCompletionSource<bool>();
           
            LayoutInflater layoutInflater = LayoutInflater.FromContext(this);
            View dialogView = layoutInflater.Inflate(Resource.Layout.PromptPhoneNumberDialog, null);
            var edit = dialogView.FindViewById<EditText>(Resource.Id.editTextPhoneNumber);
            var prefs = global::Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context);
            long phoneNumber = prefs.GetLong(ObdeTecApplication.PrefsNumber, 0);
            if (phoneNumber != 0)
            {
                edit.Text = phoneNumber.ToString();
            }

            new AlertDialog.Builder(this)
                 .SetMessage("No SIM - Please enter a phone number")
                 .SetView(dialogView)
                 .SetPositiveButton("Done", (o, e) =>
                 {
                     var number = edit.Text.Trim();
                     if (number.Length > 0)
                     {
                         BackgroundTask.StopService(global::Android.App.Application.Context);
                         ObdeTec.App.SetPhoneNumber(Convert.ToInt64(number));
                         BackgroundTask.StartService(global::Android.App.Application.Context, null);
                         tcs.SetResult(true);
                     }
                     else
                     {
                         tcs.SetResult(false);
                     }

                 })
                 .SetNegativeButton("Exit", (o, e) =>
                 {
                     tcs.SetResult(false);
                 })
                 .SetCancelable(false)
                 .Show();

            return tcs.Task;
        }

        private void SplashEnd()
        {
            // While a restore runs, the restore notice becomes visible and another tick is queued,
            // so this check repeats every 600 ms until RestoreInProgress turns false.
            if (ClientLog.Instance().RestoreInProgress)
            {
                TextView txtRestore = FindViewById<TextView>(Resource.Id.txtRestoreDatabase);
                txtRestore.Visibility = ViewStates.Visible;

                nextPageHandler.SendEmptyMessageDelayed(0, 600);
            }
            else
            {
                CheckPermissionsCompat();
            }
        }

        // Does nothing when Play services are unavailable, because IsPlayServicesAvailable has
        // already shown its own dialog. Any exception in the launch steps is rethrown unchanged.
        async private void StartApp()
        {
          if (IsPlayServicesAvailable())
            {
                try
                {
                    ObdeTecApplication.Instance();

                    // A stored number of 0 means no number. The dialog can only be acknowledged,
                    // and the activity then finishes without starting the service or the main
                    // activity.
                    if (ObdeTec.App.PhoneNumber == 0)
                    {
                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetTitle(AppConstants.StrNoSim);
                        alert.SetMessage(AppConstants.StrNeedSim);
                        alert.SetCancelable(false);
                        alert.SetPositiveButton(AppConstants.StrOK, (a, e) =>
                        {
                            Finish();
                        });
                        alert.Show();
                        return;
                    }
                    // The service starts with the earning-end check action. A forced launch metric
                    // follows, carrying the app version in a small JSON object. Only then does
                    // FormsActivity start, and Finish takes the splash off the back stack.
                    BackgroundTask.StartService(this, BackgroundTask.ActionCheckEarningEnd);

                    ClientLog.Instance().RecordMetric(AppConstants.MetricAppLaunch, "{\"version\":\"" + ObdeTec.App.AppVersion + "\"}", Metric.eFlags.Force);

                    StartActivity(typeof(FormsActivity));
                    Finish();
                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }

        // permissionsList collects every ungranted permission. rationales collects a description
        // for each permission where the system asks for a rationale. If there is any rationale, an
        // explanation dialog comes first and its OK requests all ungranted permissions. Without a
        // rationale they are requested directly. With nothing missing, the app starts.
        private void CheckPermissionsCompat()
        {
            List<string> rationales = new List<string>();

            List<string> permissionsList = new List<string>();
            if (!AddPermission(permissionsList, global::Android.Manifest.Permission.AccessFineLocation))
            {
                rationales.Add("Location : to access your location");
            }
            if (!AddPermission(permissionsList, global::Android.Manifest.Permission.ReadPhoneState))
            {
                rationales.Add("Read Phone State : to read you phone number");
            }
            if (!AddPermission(permissionsList, global::Android.Manifest.Permission.WriteExternalStorage))
            {
                rationales.Add("Write External Storage : to store your savings");
            }
            if (permissionsList.Count > 0)
            {
                if (rationales.Count > 0)
                {
                    // Each rationale goes on its own CRLF-separated line under the header. With
                    // location and storage rationales, for example, the message has three lines:
                    // the header, the Location line and the Write External Storage line.
                    string permissionsDef = "For ObdeTec to work, you need to grant access to :-\r\n" + rationales[0];
                    for (int i = 1; i < rationales.Count; i++)
                        permissionsDef = permissionsDef + "\r\n" + rationales[i];

                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle("Permission Accesss");
                    alert.SetMessage(permissionsDef);
                    alert.SetCancelable(false);
                    alert.SetNegativeButton(AppConstants.StrCancel, (a, e) =>
                    {
                        Finish();
                    });
                    alert.SetPositiveButton(AppConstants.StrOK, (a, e) =>
                    {
                        ActivityCompat.RequestPermissions(this, permissionsList.ToArray(), RequestPermissionId);
                    });
                    alert.Show();
                    return;
                }

                ActivityCompat.RequestPermissions(this, permissionsList.ToArray(), RequestPermissionId);
            }
            else
            {
                StartApp();
            }
        }

        // The return value reports the rationale, not the adding. The permission is added when it
        // is not granted, and false is returned only when the system says a rationale should be
        // shown.
        private bool AddPermission(List<string> permissionList, string permission)
        {
            if (ContextCompat.CheckSelfPermission(this, permission) != global::Android.Content.PM.Permission.Granted)
            {
                permissionList.Add(permission);
            }
            if (ActivityCompat.ShouldShowRequestPermissionRationale(this, permission))
            {
                return false;
            }
            return true;
        }

        // Counts grants. If any permission was refused, it lists the refused ones by description
        // and offers Cancel, which finishes, or Settings, which opens this app's details page and
        // then finishes. An empty permissions array gives 0 < 0, which is false, so it takes the
        // StartApp branch just like a full grant.
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] global::Android.Content.PM.Permission[] grantResults)
        {
            int grantedCount = 0;
            List<String> deniedPermissions = new List<string>();

            for (int i = 0; i < permissions.Length; i++)
            {
                if (grantResults[i] == global::Android.Content.PM.Permission.Granted)
                {
                    grantedCount++;
                }
                else
                {
                    if (permissions[i] == global::Android.Manifest.Permission.AccessFineLocation)
                    {
                        deniedPermissions.Add("Location : to access your location");
                    }
                    else if (permissions[i] == global::Android.Manifest.Permission.ReadPhoneState)
                    {
                        deniedPermissions.Add("Read Phone State : to read your phone number");
                    }
                    else if (permissions[i] == global::Android.Manifest.Permission.WriteExternalStorage)
                    {
                        deniedPermissions.Add("Write External Storage : to store your savings");
                    }
                }
            }

            if (grantedCount < permissions.Length)
            {
                string permissionsDef = "For ObdeTec to work, you need to grant access to :-\r\n" + deniedPermissions[0];
                for (int i = 1; i < deniedPermissions.Count; i++)
                    permissionsDef = permissionsDef + "\r\n" + deniedPermissions[i];

                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Permission Access");
                alert.SetMessage(permissionsDef);
                alert.SetCancelable(false);
                alert.SetNegativeButton(AppConstants.StrCancel, (a, e) =>
                {
                    Finish();
                });
                alert.SetPositiveButton(AppConstants.StrSettings, (a, e) =>
                {
                    ShowSettings();
                    Finish();
                });
                alert.Show();
            }
            else
            {
                StartApp();
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
                return;
            }
        }
        // Opens this app's details settings through a package: URI in a new task. If no activity
        // handles that, it falls back to the general list of installed apps.
        private void ShowSettings()
        {
            try
            {
                var intent = new Intent(global::Android.Provider.Settings.ActionApplicationDetailsSettings);
                intent.AddCategory(Intent.CategoryDefault);
                intent.SetData(global::Android.Net.Uri.Parse("package:" + PackageName));
                intent.AddFlags(ActivityFlags.NewTask);
                StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                var intent = new Intent(global::Android.Provider.Settings.ActionManageApplicationsSettings);
                intent.AddCategory(Intent.CategoryDefault);
                StartActivity(intent);
            }
        }
        // Returns true only on Success. A user-resolvable problem shows the Google dialog, whose
        // result comes back in OnActivityResult under REQUEST_GOOGLE_PLAY_SERVICES. Any other
        // problem shows an alert whose button finishes.
        public bool IsPlayServicesAvailable()
        {
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                {
                    GoogleApiAvailability.Instance.ShowErrorDialogFragment(this, resultCode, REQUEST_GOOGLE_PLAY_SERVICES);
                }
                else
                {
                    Alert("Sorry, this device is not supported");
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        // Only the Play services dialog result is handled: anything but Ok finishes. On Ok nothing
        // further runs here, so the launch flow does not resume from this method.
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode == REQUEST_GOOGLE_PLAY_SERVICES)
            {
                if (resultCode != Result.Ok)
                {
                    Finish();
                }
            }
        }

        // Non-cancelable dialog titled as a permission notice. Its single button shows the message
        // text itself and finishes the activity.
        private void Alert(string message)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("Permission Access");
            alert.SetMessage(message);
            alert.SetCancelable(false);
            alert.SetPositiveButton(message, (a, e) =>
            {
                Finish();
            });
            alert.Show();
        }
    }

    /// <summary>
    /// Forms activity locked to portrait. If a view with SplashActivity.titleId exists in its
    /// hierarchy, it sets that view to the asset font at AppConstants.FontStagWebMedium in bold, so
    /// it depends on SplashActivity having set titleId first.
    /// </summary>
    [Activity(Label = "TermsConditionsActivity")]
    public class TermsConditionsActivity : Xamarin.Forms.Platform.Android.AndroidActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            RequestedOrientation = ScreenOrientation.Portrait;

            TextView txtTitle = this.FindViewById<TextView>(SplashActivity.titleId);
            global::Android.Graphics.Typeface typeFace = global::Android.Graphics.Typeface.CreateFromAsset(this.Assets, AppConstants.FontStagWebMedium);
            if (txtTitle != null)
                txtTitle.SetTypeface(typeFace, global::Android.Graphics.TypefaceStyle.Bold);
        }
    }
}
