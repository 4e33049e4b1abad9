/*
 * Static bridge between the app and the Adenda lock screen SDK. LockScreenOn and LockScreenOff
 * share one lock; they configure and start or stop the SDK and record the result in AppData.
 * MessageDue chooses what to put on the lock screen from the database: queued messages, a terms
 * reminder and a near-end-of-goal notice. ShowLockScreenMessage adds each one as a custom
 * fragment. Clock and weather settings are stored as key/value rows through a content provider.
 * AdendaButtonCallback passes user details to the SDK.
 */
using System;
using Android.App;
using Android.Content;
using ObdeTec.Data;
using ContentValues = Android.Content.ContentValues;
using Android.Net;

namespace ObdeTec.Android
{
	class LockScreenController
	{
		static readonly string PROVIDER_NAME = "obdetec.jalvaria.provider.Lockscreen";
		static readonly string URL = "content://" + PROVIDER_NAME + "/itemvalues";
		static readonly global::Android.Net.Uri LOCKSCREEN_CONTENT_URI = global::Android.Net.Uri.Parse(URL);
		/// <summary>
		/// Impression URI is a sub-path of the content URI, watched by Init.
		/// </summary>
		static readonly global::Android.Net.Uri LOCKSCREEN_IMPRESSION_URI = global::Android.Net.Uri.Parse(URL + "/impression");
		
		/// <summary>
		/// Provider columns: each row holds one itemkey/itemvalue pair, and _id selects the row to
		/// update.
		/// </summary>
		static readonly string _ID = "_id";
		static readonly string ITEMKEY = "itemkey";
		static readonly string ITEMVALUE = "itemvalue";
		static readonly string SHOWCLOCK_KEY = "ShowClock";
		static readonly string SHOWWEATHER_KEY = "ShowWeather";
		static readonly string WEATHER_TEMPERATURE_KEY = "WeatherTemperature";
		static readonly string WEATHER_ICON_KEY = "WeatherIcon";
		static readonly string WEATHER_TIME_STAMP = "WeatherTimestamp";
		static readonly string VALUE_ON = "on";
		static readonly string VALUE_OFF = "off";

		/// <summary>
		/// Guards against registering or unregistering the ad plugins twice; it is set only after
		/// all registrations succeed.
		/// </summary>
		static bool pluginsRegistered = false;

        /// <summary>
        /// Shared by LockScreenOn and LockScreenOff so turning on and turning off never interleave.
        /// </summary>
        static object lockScreenLocker = new object();

		public static void Init()
		{
			ObdeTec.App.LogMessage("lockscreen", "Init()");
			// The true argument also reports changes to URIs below the impression path.
			Application.Context.ContentResolver.RegisterContentObserver(LOCKSCREEN_IMPRESSION_URI, true, new ImpressionChangesObserver());
		}
		/// <summary>
		/// Returns false after starting BackgroundTask when it was not running, and true when it
		/// was already running.
		/// </summary>
		public static bool CheckService()
		{
			if(!BackgroundTask.isRunning)
			{
				BackgroundTask.StartService(Application.Context);
				return false;
			}
			return true;
		}
		/// <summary>
		/// The loop repeats only after an expired message is deleted. Otherwise one queued message
		/// at most is shown per call, and the terms and near-end checks still run in that same
		/// pass.
		/// </summary>
		public static void MessageDue()
		{
			try
			{
				// Taken once, so every expiry and near-end test in this call compares against the
				// same time.
				var now = Utils.TimeNow();
				//Start process message loop
				while (true)
				{
					LockScreenMessage message = ObdeTecDatabase.Instance().GetNextLockScreenMessage();
					if (message != null)
					{

						DateTime expireDate = DateTime.FromFileTimeUtc(message.ExpireDate);
						// An ExpireDate of 0 means the message never expires; otherwise it is a
						// UTC file time.
						if (message.ExpireDate != 0 && now > expireDate)	//Discard
						{
							ObdeTecDatabase.Instance().DeleteLockScreenMessage(message.ID);
							continue;
						}

						ObdeTecDatabase.Instance().DeleteLockScreenMessage(message.ID);
						ShowLockScreenMessage(message.Text, message.MessageData);
					}
					AppData appData = ObdeTecDatabase.Instance().GetAppData();
					Profile profile = ObdeTecDatabase.Instance().GetProfile();
					Amount amount = ObdeTecDatabase.Instance().GetAmount();
					Rules rules = ObdeTecDatabase.Instance().GetRules();

					// While a reminder stage is active (not -1), each call counts once toward the
					// terms reminder.
					if (appData.TermsCompletionReminderStage != -1)
					{
						appData.LockScreenTermsReminderCounter++;
						ObdeTecDatabase.Instance().SaveAppData(appData);
					}

					ObdeTec.App.LogMessage( "Reminder", $"{appData.TermsCompletionReminderStage} {appData.LockScreenTermsReminderCounter}");

					// Terms need acceptance when the rules version differs from the accepted one,
					// none was accepted (0), or re-acceptance is flagged.
					if ((rules.TCVersion != profile.TCAcceptedVersion || profile.TCAcceptedVersion == 0) || profile.NeedsToReAcceptTC)
					{
						// On the 20th counted call the terms message is shown and the counter
						// resets; returning here skips the near-end message.
						if (appData.LockScreenTermsReminderCounter >= 20)
						{
							ShowLockScreenMessage(AppConstants.StrNewTandTc, null);
							appData.LockScreenTermsReminderCounter = 0;
							ObdeTecDatabase.Instance().SaveAppData(appData);
							ObdeTec.App.LogMessage( "Reminder", "Set T&C lockscreen mesage");
							return;
						}
					}

					//Generate near end message
					if (amount.SwipeCount == amount.SwipeGoal)
						return;

					// Two thirds of the goal, truncated: a goal of 30 gives 20, and a goal of 10
					// gives 6.
					int nearEndCount = (int)(amount.SwipeGoal * (66.66666666666667f / 100f));

					// A near-end date of 0 or less disables this notice, and it is set to -1 once
					// shown, so it appears once.
					if (amount.SwipeCount >= nearEndCount && amount.SwipeCount < amount.SwipeGoal && appData.LockScreenNearEndDate > 0)
					{
						DateTime nearEndDate = DateTime.FromFileTimeUtc(appData.LockScreenNearEndDate);
						if (now >= nearEndDate)
						{
							// Format arguments: swipes done, swipes left, the day after the
							// earnings end date in local time, and lock screen credit.
							string text = string.Format(AppConstants.StrLockNearingEnd, amount.SwipeCount, amount.SwipeGoal - amount.SwipeCount, Utils.GetShortDate(profile.GetEarningsEndDate().AddDays(1).ToLocalTime()), Utils.GetStringFromAmountNoZero(amount.LockScreenCredit));
							ShowLockScreenMessage(text, null);
							appData.LockScreenNearEndDate = -1;
							ObdeTecDatabase.Instance().SaveAppData(appData);
						}
					}
					break;
				}
			}
			catch (Exception)
			{
				// Any failure ends selection for this call, with only a log entry.
				global::Android.Util.Log.Error("LockScreenContentSelector", "Exception selecting lock screen message");
			}

		}
		public static void FlushCustomContent()
		{
			// Removes every custom fragment, including messages added by ShowLockScreenMessage.
			Sdk.Adenda.Lockscreen.AdendaAgent.RemoveAllCustomContent(Application.Context);
		}

		public static void ShowLockScreenMessage(string message, string data, bool gtc = false, bool insertAtHead = true)
		{
			// The SDK builds the named fragment class with this bundle; data may be null, as the
			// terms and near-end messages pass.
			global::Android.OS.Bundle bundle = new global::Android.OS.Bundle();
			bundle.PutString("Message", message);
			bundle.PutString("Data", data);
			Sdk.Adenda.Lockscreen.AdendaAgent.AddCustomFragmentContent(Application.Context, null, "com.jalvaria.obdetec.LockScreenMessageFragment", bundle, null, gtc, insertAtHead);
		}

		/// <summary>
		/// Upsert by key: if a row with this itemkey exists, the first one is updated through its
		/// _id; otherwise a new row is inserted.
		/// </summary>
		static void SetContentProviderValue(string key, string value)
		{
			string[] args = { key };
			var cursor = Application.Context.ContentResolver.Query(LOCKSCREEN_CONTENT_URI, null,
										  ITEMKEY + "=?", args, null);
			if (cursor.MoveToFirst())
			{
				string id = cursor.GetString(cursor.GetColumnIndex(_ID));

				ContentValues values = new ContentValues();
				values.Put(ITEMKEY, key);
				values.Put(ITEMVALUE, value);
				string[] selectArgs = { id };
				Application.Context.ContentResolver.Update(LOCKSCREEN_CONTENT_URI, values,
												  _ID + "=?", selectArgs);
			}
			else
			{
				ContentValues values = new ContentValues();
				values.Put(ITEMKEY, key);
				values.Put(ITEMVALUE, value);
				Application.Context.ContentResolver.Insert(LOCKSCREEN_CONTENT_URI, values);
			}
			cursor.Close();
		}

		/// <summary>
		/// Returns null when no row has the key.
		/// </summary>
		static string GetContentProviderValue(string key)
		{
			string result = null;
			string[] args = { key };
			var cursor = Application.Context.ContentResolver.Query(LOCKSCREEN_CONTENT_URI, null,
										  ITEMKEY + "=?", args, null);
			if (cursor.MoveToFirst())
			{
				result = cursor.GetString(cursor.GetColumnIndex(ITEMVALUE));
			}
			cursor.Close();
			return result;
		}

		public static void ShowClock(bool value)
		{
			SetContentProviderValue(SHOWCLOCK_KEY, value ? VALUE_ON : VALUE_OFF);
		}

		public static void ShowWeather(bool value)
		{
			SetContentProviderValue(SHOWWEATHER_KEY, value ? VALUE_ON : VALUE_OFF);
			// Enabling weather also asks the application to fetch weather now.
			if (value)
				ObdeTecApplication.Instance().GetWeather();
		}

		public static void StoreWeatherIcon(string icon)
		{
			SetContentProviderValue(WEATHER_ICON_KEY, icon);
		}
		public static void StoreWeatherTemperature(double temp)
		{
			// Truncated toward zero: 21.9 is stored as "21" and -3.7 as "-3".
			SetContentProviderValue(WEATHER_TEMPERATURE_KEY, ((int)temp).ToString());
		}
		public static void StoreWeatherTimeStamp(string unixTimeStamp)
		{
			SetContentProviderValue(WEATHER_TIME_STAMP, unixTimeStamp);
		}

		public static string GetWeatherTimeStamp()
		{
			return GetContentProviderValue(WEATHER_TIME_STAMP);
		}

		/// <summary>
		/// Turn on adenda lock screen
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="dob">Dob.</param>
		/// <param name="gender">Gender.</param>
		public static void LockScreenOn(Context context, bool userHasAcceptedTC, string uuid, long dob, int gender, float lat, float lng)
        {
            lock (lockScreenLocker)
            {
                ObdeTec.App.LogMessage("ObdeTecApplication", "LockscreenOn()");
                try
                {
                    // A null uuid is sent to the SDK as "0", and also turns ads off below.
                    AdendaButtonCallback callback = new AdendaButtonCallback(context, uuid == null ? "0" : uuid, dob, gender, lat, lng);
                    Sdk.Adenda.Lockscreen.AdendaAgent.LockScreenHelper lockscreenHelper = new Sdk.Adenda.Lockscreen.AdendaAgent.LockScreenHelper(context, callback);

                    // An already opted-in lock screen is cleared and stopped before being
                    // configured and started again.
                    if (Sdk.Adenda.Lockscreen.AdendaAgent.IsOptedIn(context))
                    {
                        Sdk.Adenda.Lockscreen.AdendaAgent.RemoveAllCustomContent(context);
                        Sdk.Adenda.Lockscreen.AdendaAgent.FlushContentCache(context);
                        lockscreenHelper.StopLockscreen();
                    }
                    Sdk.Adenda.Lockscreen.AdendaAgent.SetUnlockType(context, -1); 
                    Sdk.Adenda.Lockscreen.AdendaAgent.SetAdendaRatio(context, 100);
                    Sdk.Adenda.Lockscreen.AdendaAgent.SetEnableAds(context, uuid != null);
                    Sdk.Adenda.Lockscreen.AdendaAgent.SetEnableRotatingContent(context, true);
                    Sdk.Adenda.Lockscreen.AdendaAgent.SetEnableForegroundService(context, false);
                    Sdk.Adenda.Lockscreen.AdendaAgent.SetDefaultUnlockLayout(context, Resource.Layout.LockScreenWindow);
                    Sdk.Adenda.Lockscreen.AdendaAgent.SetEnableDataMonitor(context, true);
                    Sdk.Adenda.Lockscreen.AdendaAgent.SetAdReportMode(context, 1);
                    Sdk.Adenda.Lockscreen.AdendaAgent.SetIgnoreScreenLockNoneSetting(context, true);
                    //Create lock screen message for Terms and conditions if required.
                    if (userHasAcceptedTC)
					{
						// The terms check in MessageDue runs while the lock is still held.
						MessageDue();
					}
					else 
					{
						ObdeTecApplication.AndroidNotification(Application.Context, AppConstants.StrObdeTec, AppConstants.StrAppUpdatedNotification, false, ObdeTec.App.REMIND_ACCEPTED_TC_NOTIFICATION);
						AppData appData = ObdeTecDatabase.Instance().GetAppData();

						// A reminder cycle starts only if none is active: counter and stage go to
						// 0, and the date is set ReminderTime1 days ahead as a UTC file time.
						if ( appData.TermsCompletionReminderStage == -1)
						{
							appData.LockScreenTermsReminderCounter = 0;
							appData.TermsCompletionReminderStage = 0;
							appData.TermsCompletionReminderDate = DateTime.Now.AddDays(ObdeTec.App.ReminderTime1).ToFileTimeUtc();
							ObdeTecDatabase.Instance().SaveAppData(appData);
						}
					}

					// The saved flag becomes true only when the SDK reports a successful start; on
					// an exception it is left unchanged.
					if (lockscreenHelper.StartLockscreen())
                    {
                        AppData appData = ObdeTecDatabase.Instance().GetAppData();
                        appData.LockScreenOn = true;
                        ObdeTecDatabase.Instance().SaveAppData(appData);
                    }
                }
                catch (Exception e)
                {
                    ObdeTec.App.LogMessage("LockScreenController", "LockscreenOn() Exception " + e.Message, true);
                }
            }
        }
		public static void LockScreenOff(Context context)
		{
            lock (lockScreenLocker)
            {
                ObdeTec.App.LogMessage("LockScreenController", "LockScreenOff()");
                // The empty callback is used because only StopLockscreen is called on this helper.
                // The flag is saved false whatever the stop does; a SIM change found when the app
                // starts stops the lock screen before any database is open, and is logged like
                // LockScreenOn's exceptions.
                Sdk.Adenda.Lockscreen.AdendaAgent.LockScreenHelper lockscreenHelper = new Sdk.Adenda.Lockscreen.AdendaAgent.LockScreenHelper(context, new AdendaButtonCallback());
                lockscreenHelper.StopLockscreen();

                try
                {
                    AppData appData = ObdeTecDatabase.Instance().GetAppData();
                    appData.LockScreenOn = false;
                    ObdeTecDatabase.Instance().SaveAppData(appData);
                }
                catch (Exception e)
                {
                    ObdeTec.App.LogMessage("LockScreenController", "LockScreenOff() Exception " + e.Message, true);
                }
            }
		}

		public static void EnableAds(bool value)
		{
			Sdk.Adenda.Lockscreen.AdendaAgent.SetEnableAds(Application.Context, value);
		}

		public static void UnRegisterPlugins()
		{
			// Does nothing unless RegisterPlugins finished successfully.
			if (!pluginsRegistered)
				return;


			//Unregister Facebook
			Com.Adenda.Plugin.FB.Audiencenetwork.AdendaFbAudiencePlugin.Unregister(global::Android.App.Application.Context);
			//Unregister ADMob
			Com.Adenda.Plugin.Admob.AdendaAdmobPlugin.Unregister(global::Android.App.Application.Context);
			//Unregister Amazon
			Com.Adenda.Plugin.Amazon.AdendaAmazonPlugin.Unregister(Application.Context);
			//Unregister Mopub
			Com.Adenda.Plugin.Mopub.AdendaMoPubPlugin.Unregister(Application.Context);

			pluginsRegistered = false;
		}

		public static void RegisterPlugins()
		{
			if (pluginsRegistered)
				return;
			// If any registration throws, the flag stays false, so the next call tries all three
			// again.
			try
			{
				//Register Facebook
				Com.Adenda.Plugin.FB.Audiencenetwork.AdendaFbAudiencePlugin.Register(global::Android.App.Application.Context);
				//Register ADMob
				Com.Adenda.Plugin.Admob.AdendaAdmobPlugin.Register(global::Android.App.Application.Context);
				//Register Mopub
				Com.Adenda.Plugin.Mopub.AdendaMoPubPlugin.Register(Application.Context);

				pluginsRegistered = true;
			}
			catch (Exception e)
			{
				ObdeTec.App.LogMessage("ObdeTecApplication", e.Message, true);
			}
		}

        /// <summary>
        /// Supplies user id, birth date, gender and location to the SDK; the opt-in and opt-out
        /// hooks do nothing.
        /// </summary>
        public class AdendaButtonCallback : Java.Lang.Object, Sdk.Adenda.Widget.IAdendaButtonCallback
        {
			/// <summary>
			/// The parameterless constructor keeps these defaults: id "1", no birth date or gender,
			/// and 0 coordinates.
			/// </summary>
			string userUuid = "1";
			string dob = null;
			string gender = null;
			float lat = 0;
			float lng = 0;


            public AdendaButtonCallback(Context context, string uuid, long dob, int gender, float lat, float lng)
			{
                userUuid = uuid;
				try
				{
					// The file-time date of birth is formatted with "yyyMMdd", which gives
					// 19900115 for a four-digit year. If conversion throws, dob stays null.
					this.dob = DateTime.FromFileTimeUtc(dob).ToString("yyyMMdd");
				}
				catch (Exception ) { }
				string[] genderArray = { null, "m", "f" };
				// 1 maps to "m", 2 to "f", and 0 or any value outside 0 to 2 gives null.
				this.gender = gender >= 0 && gender <= 2 ? genderArray[gender] : null;
				this.lat = lat;
				this.lng = lng;
            }
			public AdendaButtonCallback()
			{
				
			}
			#region IAdendaButtonCallback implementation

			public void OnPostOptIn()
			{
			}

			public void OnPostOptOut()
			{
			}

			public void OnPreOptIn()
			{
			}

			public void OnPreOptOut()
			{
			}

			public string UserDob
			{
				get
				{
					return dob;
				}

			}

			public string UserGender
			{
				get
				{
					return gender;

				}
			}

			public string UserId
			{
				get
				{
					return userUuid;
				}
			}

			public float UserLatitude
			{
				get
				{
					return lat;
				}
			}

			public float UserLongitude
			{
				get
				{
					return lng;

				}
			}

			#endregion
		}	
	}
}
