using System;
using Android.App;
using Android.Content;
using Android.Gms.Gcm;
using Android.Gms.Gcm.Iid;
using Android.Util;
using pelsarel;

namespace ObdeTec.Android
{
	/// <summary>
	/// Gets this device's push token and registers it with the server under the user's id, so the
	/// server can push to this number. BackgroundTask starts it once per service instance.
	/// </summary>
	[Service (Exported = false)]
	public class RegistrationGcmIntentService : IntentService
	{
		static object locker = new object ();

		public RegistrationGcmIntentService () : base ("RegistrationGcmIntentService")
		{
		}

		protected override void OnHandleIntent (Intent intent)
		{
			try {
				lock (locker) {
					string token = InstanceID.GetInstance (this).GetToken (GcmHelper.GCM_SENDER_ID, GoogleCloudMessaging.InstanceIdScope, null);
					var settings = ShopAndSaveDatabase.Instance ().GetSettings ();
					string username;
					string password;
					MessageController.Instance ().GetUserNamePassword (out username, out password);
					var request = new PushNotifcationRegistration.PushRegistrationRequest { Platform = "Android", ProjectNumber = GcmHelper.GCM_SENDER_ID };
					bool registered = PushNotifcationRegistration.Register (settings.UserId, token, request, username, password).Result;
					Log.Info ("RegistrationGcmIntentService", "Push registration " + (registered ? "done" : "failed"));
				}
			} catch (Exception e) {
				Log.Error ("RegistrationGcmIntentService", "Exception " + e.Message);
			}
		}
	}
}
