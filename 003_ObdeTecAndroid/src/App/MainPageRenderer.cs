/*
 * Android renderer for the main page. It gives the shared page its platform callbacks and runs a
 * chain of one-shot dialogs. OnElementChanged stores the page, assigns PromptUser and
 * CheckLimitAdTrackingEnabled to the page's delegates, and starts the survey SDK if no survey is
 * ready. While the renderer is attached, survey messages from PollfishHelper re-enable the page's
 * answer-and-save action on the main thread. PromptUser may show the lock-screen dialog and then
 * calls PromptAdTrackingOrScreenTimeout, which picks between the ad-tracking dialog and the
 * screen-timeout dialog. Every dialog goes through AlertWithCheckBoxAsync, which clears
 * page.canPromptOnResume while a dialog is open.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using ObdeTec;
using ObdeTec.Android;
using ObdeTec.Android.App;
using ObdeTec.Data;
using Newtonsoft.Json;
using PollFishSDK.Constants;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using MainPage = ObdeTec.MainPage;
using LayoutInflater = Android.Views.LayoutInflater;

[assembly: ExportRenderer(typeof(MainPage), typeof(MainPageRenderer))]

namespace ObdeTec.Android.App
{
	public class MainPageRenderer : PageRenderer
	{
		/// <summary>
		/// Set on each non-null element change. The dialog callbacks and survey handlers all use
		/// it.
		/// </summary>
		MainPage page;
		public MainPageRenderer() { }

		protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged(e);
			// A null NewElement means the renderer is being released from its page, so nothing is
			// wired.
			if (e.NewElement == null)
				return;
			page = e.NewElement as MainPage;
			page.PromptUser = new Action(PromptUser);
			page.checkLimitAdTrackingEnabled = new Action<Action<bool>>(CheckLimitAdTrackingEnabled);

            InitPollFish();
		}

		protected override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();
			// These subscriptions last only while attached to a window and are removed in
			// OnDetachedFromWindow, so a detached renderer gets no survey messages.
			MessagingCenter.Subscribe<PollfishHelper, int>(this, "OnSurveyReceived", OnSurveyReceived, null);
			MessagingCenter.Subscribe<PollfishHelper>(this, "OnSurveyNotAvailable", OnSurveyNotAvailable, null);
		}

		protected override void OnDetachedFromWindow()
		{
			base.OnDetachedFromWindow();
			MessagingCenter.Unsubscribe<PollfishHelper, int>(this, "OnSurveyReceived");
			MessagingCenter.Unsubscribe<PollfishHelper>(this, "OnSurveyNotAvailable");
		}

		protected override void OnVisibilityChanged(global::Android.Views.View view, global::Android.Views.ViewStates state)
		{
			base.OnVisibilityChanged(view, state);
			if (state == ViewStates.Visible)
			{
				var activity = Context as Activity;
				activity.ActionBar.SetIcon(Resource.Drawable.ic_alert);
			}
		}

		void HandleSetHomeEnabledFalse()
		{
			var activity = Context as Activity;
			activity.ActionBar.SetHomeButtonEnabled(false);
		}

		public void OnSurveyReceived(PollfishHelper obj, int surveyPrice)
		{
			// Both survey outcomes end the same way: the page's answer-and-save action is enabled
			// on the main thread.
			Device.BeginInvokeOnMainThread(() =>
			{
				page.EnableAnswerAndSave();
			});
		}

		public void OnSurveyNotAvailable(PollfishHelper obj)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				page.EnableAnswerAndSave();
			});
		}


		/// <summary>
		/// The lock-screen dialog shows only while the stored flag is set and the check box has
		/// never been ticked. PromptAdTrackingOrScreenTimeout always runs afterwards, either at once
		/// or after the dialog closes.
		/// </summary>
		void PromptUser()
		{
			bool showLockScreenNonePrompt = false;

			var prefs = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context);
			var editor = prefs.Edit();
			bool allowPrompt = prefs.GetBoolean(ObdeTecApplication.PrefsIsAllowedToShowLockNonePrompt, true);

			// Both must hold: the user has not ticked the box to opt out, and the stored app data
			// says the lock screen is on.
			if (allowPrompt && ObdeTecDatabase.Instance().GetAppData().LockScreenOn)
			{
				// The flag is read and cleared in one step, so one set flag gives at most one
				// dialog. When either condition above fails, the flag stays as it is for a later
				// call.
				showLockScreenNonePrompt = prefs.GetBoolean(ObdeTecApplication.PrefsShowLockPrompt, false);
				editor.PutBoolean(ObdeTecApplication.PrefsShowLockPrompt, false).Commit();
			}

			if (showLockScreenNonePrompt)
			{
				var amount = ObdeTecDatabase.Instance().GetAmount();
				AlertWithCheckBoxAsync(new Action<AlertResult>((r) =>
				{
					if (r.Result)
					{
						var activity = Context as Activity;
						activity.StartActivity(new Intent("android.settings.SETTINGS"));
					}
					page.canPromptOnResume = true;
					PromptAdTrackingOrScreenTimeout();

					// Ticking the check box stops only the lock-screen dialog. The dialogs in
					// PromptAdTrackingOrScreenTimeout have their own switches.
					if (r.Checked)
					{
						editor.PutBoolean(ObdeTecApplication.PrefsIsAllowedToShowLockNonePrompt, false).Commit();
					}
				}), AppConstants.StrAppNoneLockScreenHeader, string.Format(AppConstants.StrAppNoneLockScreenBody, Utils.GetStringFromAmountNoZero(amount.LockScreenCredit)), AppConstants.StrSettings, AppConstants.StrCancel, true);
			}
			else
			{
				PromptAdTrackingOrScreenTimeout();
			}
		}

		/// <summary>
		/// Shows at most one dialog. With ad-tracking prompts allowed, the ad-tracking dialog
		/// appears if the device limits ad tracking, and otherwise the screen-timeout dialog may
		/// appear. With them off, only the screen-timeout dialog can appear. As async void, it is
		/// not awaited by PromptUser.
		/// </summary>
		async void PromptAdTrackingOrScreenTimeout()
		{
			var appData = ObdeTecDatabase.Instance().GetAppData();
			var prefs = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context);
			long promptCount = prefs.GetLong(ObdeTecApplication.PrefsPromptCount, 0);
			bool firstAdTrackingPrompt = prefs.GetBoolean(ObdeTecApplication.PrefsFirstAdTrackingPrompt, true);

			// The stored counter drops by one per call and stops at zero. For example, 5 becomes
			// 4, and 0 stays 0.
			if (promptCount > 0)
			{
				var editor = prefs.Edit();
				editor.PutLong(ObdeTecApplication.PrefsPromptCount, promptCount - 1).Commit();
			}

			bool askedAdTracking = false;

			if (appData.AllowAdTrackingPrompt)
			{
				if (await IsLimitAdTrackingEnabled())
				{
					var editor = prefs.Edit();

					// Showing the ad-tracking dialog resets the counter to 5 and records that the
					// first prompt has happened.
					editor.PutLong(ObdeTecApplication.PrefsPromptCount, 5).Commit();
					editor.PutBoolean(ObdeTecApplication.PrefsFirstAdTrackingPrompt, false).Commit();

					// firstAdTrackingPrompt was read before the flag was cleared. So the first
					// ad-tracking dialog has no check box, and only later ones let the user turn
					// off AllowAdTrackingPrompt.
					AlertWithCheckBoxAsync((r) =>
					{
						if (r.Result)
						{
							var activity = Context as Activity;
							activity.StartActivity(new Intent("android.settings.SETTINGS"));
						}
						if (r.Checked)
						{
							appData.AllowAdTrackingPrompt = false;
							ObdeTecDatabase.Instance().SaveAppData(appData);
						}
					}, AppConstants.StrInterestBasedAds, AppConstants.StrInterestBasedAdsBody, AppConstants.StrGoogleSettings, AppConstants.StrCancel, !firstAdTrackingPrompt);
				}
				else
				{
					if (appData.AllowBatteryPrompt && ScreenTimeoutPromptRequired())
					{
						AlertWithCheckBoxAsync((r) =>
						{
							if (r.Result)
							{
								var activity = Context as Activity;
								activity.StartActivity(new Intent("android.settings.DISPLAY_SETTINGS"));
							}
							if (r.Checked)
							{
								appData.AllowBatteryPrompt = false;
								ObdeTecDatabase.Instance().SaveAppData(appData);
							}
						}, AppConstants.StrExtendBatteryLife, AppConstants.StrExtendBatteryLifeBody, AppConstants.StrSettings, AppConstants.StrCancel, true);
					}
				}
				// Set whether or not a dialog appeared, so the block below runs only when
				// ad-tracking prompts are disabled.
				askedAdTracking = true;
			}

			if (!askedAdTracking)
			{
				if (appData.AllowBatteryPrompt && ScreenTimeoutPromptRequired())
				{
					AlertWithCheckBoxAsync((r) =>
					{
						if (r.Result)
						{
							var activity = Context as Activity;
							activity.StartActivity(new Intent("android.settings.DISPLAY_SETTINGS"));
						}
						if (r.Checked)
						{
							appData.AllowBatteryPrompt = false;
							ObdeTecDatabase.Instance().SaveAppData(appData);
						}
					}, AppConstants.StrExtendBatteryLife, AppConstants.StrExtendBatteryLifeBody, AppConstants.StrSettings, AppConstants.StrCancel, true);
				}
			}
		}

		/// <summary>
		/// The screen-off timeout is in milliseconds, so this asks only above one minute: 120000
		/// gives true, while 60000 or 30000 give false. Any failure reading the setting gives
		/// false, so no dialog is shown.
		/// </summary>
		bool ScreenTimeoutPromptRequired()
		{
			try
			{
				var activity = Context as Activity;
				int currentTimeOut = Settings.System.GetInt(activity.ContentResolver, Settings.System.ScreenOffTimeout);
				return currentTimeOut > 60000;
			}
			catch (Exception) { }

			return false;
		}

		/// <summary>
		/// Calls the blocking advertising-ID lookup on a worker task and returns its answer through
		/// a TaskCompletionSource. Any exception is reported as false, so a failed lookup counts as
		/// tracking not limited.
		/// </summary>
		Task<bool> IsLimitAdTrackingEnabled()
		{
			var tcs = new TaskCompletionSource<bool>();

			Task.Factory.StartNew(() =>
			{
				try
				{
					var adInfo = global::Android.Gms.Ads.Identifier.AdvertisingIdClient.GetAdvertisingIdInfo(Context);
					tcs.SetResult(adInfo.IsLimitAdTrackingEnabled);
				}
				catch (Exception ) { tcs.SetResult(false); }
				return 0;
			});

			return tcs.Task;
		}


		/// <summary>
		/// Builds and shows a non-cancelable dialog on the UI thread, so only its two buttons close
		/// it. Each button reopens prompting and calls done with Result and the box state. When
		/// showCheck is false, the box is hidden and its view is not attached, so the user cannot
		/// tick it.
		/// </summary>
		void AlertWithCheckBoxAsync(Action<AlertResult> done, string title, string message, string positiveButtonText, string negativeButtonText, bool showCheck = true)
		{
			var activity = Context as Activity;
			activity.RunOnUiThread(() =>
			{
				LayoutInflater inflater = LayoutInflater.FromContext(Context);
				global::Android.Views.View view = inflater.Inflate(Resource.Layout.AlertDialogWithCheckBox, null);
				var userCheck = view.FindViewById<global::Android.Widget.CheckBox>(Resource.Id.checkbox);
				userCheck.Text = AppConstants.StrDontShowAgain;
				if (!showCheck)
				{
					userCheck.Visibility = ViewStates.Gone;
				}

				AlertDialog.Builder dialog = new AlertDialog.Builder(Context)
				   .SetMessage(message)
				   .SetTitle(title)
				   .SetPositiveButton(positiveButtonText, (o, e) =>
				   {
					   page.canPromptOnResume = true;
					   done(new AlertResult { Result = true, Checked = userCheck.Checked });
				   })
				   .SetNegativeButton(negativeButtonText, (o, e) =>
				   {
					   page.canPromptOnResume = true;
					   done(new AlertResult { Result = false, Checked = userCheck.Checked });
				   })
				   .SetCancelable(false);

				if (showCheck)
					dialog.SetView(view);

				page.canPromptOnResume = false;
				dialog.Show();
			});
		}

		/// <summary>
		/// Result is true for the positive button. Checked is the don't-show-again box.
		/// </summary>
		class AlertResult
		{
			public AlertResult()
			{
			}

			public bool Result { get; set; }

			public bool Checked { get; set; }
		}

		/// <summary>
		/// When ad tracking is limited, this only queues the dialog and calls callback(true) at
		/// once, without waiting for the user's choice. Otherwise it calls callback(false).
		/// </summary>
		public async void CheckLimitAdTrackingEnabled(Action<bool> callback)
		{
			if (await IsLimitAdTrackingEnabled())
			{
				var activity = Context as Activity;
				activity.RunOnUiThread(() =>
				{
					AlertDialog.Builder alert = new AlertDialog.Builder(activity);
					alert.SetMessage(AppConstants.StrUseAnswerSaveBody);
					alert.SetTitle(AppConstants.StrInterestBasedAds);
					alert.SetCancelable(false);
					alert.SetPositiveButton(AppConstants.StrGoogleSettings, (o, e) =>
					{
						activity.StartActivity(new Intent("android.settings.SETTINGS"));
					});
					alert.SetNegativeButton(AppConstants.StrCancel, (o, e) =>
					{
					});
					alert.Show();
				});
				callback(true);
			}
			else
			{
				callback(false);
			}
		}

		/// <summary>
		/// Initialises the survey SDK only when PollfishHelper reports no survey ready. It then
		/// hides the SDK at once so nothing shows before a survey is requested.
		/// </summary>
		void InitPollFish()
		{
			if (!PollfishHelper.Instance().IsSurveyAvailable())
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					var activity = Context as Activity;

					//instantiate PollFish
					PollFishSDK.Main.PollFish.CustomInit(
						activity,
						BuildConfig.PollFishKey,
						Position.BottomRight,
						65);

					//hide to ensure no ads are shown prior to ad request
					PollFishSDK.Main.PollFish.Hide();
				});
			}
		}

	}
}
