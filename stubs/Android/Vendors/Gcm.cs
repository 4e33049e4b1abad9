// Stand-in for Google Cloud Messaging's instance-ID token service, which can't be had. A token is
// made once per sender and scope and kept in the app's data, as the service keeps it per install.
using System;
using Android.Content;
using Android.OS;

namespace Android.Gms.Gcm
{
	public static class GoogleCloudMessaging
	{
		public const string InstanceIdScope = "GCM";
	}
}

namespace Android.Gms.Gcm.Iid
{
	public class InstanceID
	{
		readonly Context context;

		InstanceID (Context context)
		{
			this.context = context;
		}

		public static InstanceID GetInstance (Context context)
		{
			return new InstanceID (context);
		}

		public string GetToken (string authorizedEntity, string scope, Bundle extras)
		{
			var prefs = context.GetSharedPreferences ("com.google.android.gms.iid", FileCreationMode.Private);
			string key = authorizedEntity + "|" + scope;
			string token = prefs.GetString (key, null);
			if (token == null) {
				token = Guid.NewGuid ().ToString ("N");
				prefs.Edit ().PutString (key, token).Commit ();
			}
			return token;
		}
	}
}
