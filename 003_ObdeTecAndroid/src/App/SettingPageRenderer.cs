/*
 * Renderer for the settings page, built on the notification-panel base class. It assigns four page
 * delegates: a popup shown through the panel, clock and weather toggles passed on to
 * LockScreenController, and an awaitable stop-or-keep-saving dialog. The icon is only stored here,
 * and the base class applies it when the page becomes visible.
 */
using System;
using System.Threading.Tasks;
using ObdeTec.Android;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ObdeTec;
using ObdeTec.Android.App;
using Android.Views;
using Android.App;
using Android.Runtime;

[assembly: ExportRenderer(typeof(SettingPage), typeof(SettingPageRenderer))]

namespace ObdeTec.Android.App
{
	public class SettingPageRenderer : PageRendererWithNotifcationPanel
	{
		public SettingPageRenderer() { }

		protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged(e);
			if (e.NewElement == null)
				return;

			actionBarIconResId = Resource.Drawable.ic_settings_alert;

			SettingPage settingPage = e.NewElement as SettingPage;
			settingPage.showPopupCallback = new Action<string>(ShowPopup);
			settingPage.showClock = new Action<bool>(ShowClock);
			settingPage.showWeather = new Action<bool>(ShowWeather);
			settingPage.keepSavingPrompt = new Func<string, Task<bool>>(KeepSavingPromptAsync);
		}

		public void ShowPopup(string message)
		{
			// Passes -1 for both span bounds, where the offer list renderer passes 0.
			ShowNotifcationPanel(message, -1, -1);
		}

		public void ShowClock(bool value)
		{
			LockScreenController.ShowClock(value);
		}

		public void ShowWeather(bool value)
		{
			LockScreenController.ShowWeather(value);
		}

		/// <summary>
		/// Returns a task that completes only when a button is tapped, because the dialog cannot be
		/// cancelled: true for stop saving, false for keep saving. The dialog is built on the UI
		/// thread, so the task can be awaited from any thread.
		/// </summary>
		Task<bool> KeepSavingPromptAsync(string message)
		{
			var tcs = new TaskCompletionSource<bool>();
			var activity = Context as Activity;
			activity.RunOnUiThread(() =>
			{
				new AlertDialog.Builder(Context)
						.SetTitle(AppConstants.StrSwipeAlertTitle)
						.SetMessage(message)
						.SetPositiveButton(AppConstants.StrStopSaving, (o, e) =>
							{
								tcs.SetResult(true);
							})
						.SetNegativeButton(AppConstants.StrKeepSaving, (o, e) =>
							{
								tcs.SetResult(false);
							})
						.SetCancelable(false)
						.Show();
			});

			return tcs.Task;
		}
	}
}
