// Stand-in for the Android support library (v4) and Google Play services: every permission is
// granted, Play services are there, the fused location is the setting ANDROID_LOCATION ("lat,lng"),
// and the advertising id is one made up for this data folder. No phone behind it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace Android.Support.V4.App
{
	public static class ActivityCompat
	{
		public interface IOnRequestPermissionsResultCallback : IJavaObject
		{
			void OnRequestPermissionsResult (int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults);
		}

		public static void RequestPermissions (Activity activity, string[] permissions, int requestCode)
		{
			activity.RequestPermissions (permissions, requestCode);
		}

		public static bool ShouldShowRequestPermissionRationale (Activity activity, string permission)
		{
			return false;
		}
	}
}

namespace Android.Support.V4.Content
{
	public static class ContextCompat
	{
		public static Permission CheckSelfPermission (Context context, string permission)
		{
			return Permission.Granted;
		}
	}

	// Broadcasts within the app: only receivers registered here get them.
	public class LocalBroadcastManager : Java.Lang.Object
	{
		internal static readonly List<Tuple<BroadcastReceiver, IntentFilter>> Receivers = new List<Tuple<BroadcastReceiver, IntentFilter>> ();
		static readonly LocalBroadcastManager instance = new LocalBroadcastManager ();
		Context context;

		public static LocalBroadcastManager GetInstance (Context context)
		{
			instance.context = context.ApplicationContext;
			return instance;
		}

		public void RegisterReceiver (BroadcastReceiver receiver, IntentFilter filter)
		{
			BroadcastReceiver.Register (Receivers, receiver, filter);
		}

		public void UnregisterReceiver (BroadcastReceiver receiver)
		{
			BroadcastReceiver.Unregister (Receivers, receiver);
		}

		public bool SendBroadcast (Intent intent)
		{
			bool any;
			lock (Receivers)
				any = Receivers.Exists (r => r.Item2.HasAction (intent.Action));
			BroadcastReceiver.Send (context, intent, false);
			return any;
		}
	}
}

namespace Android.Gms.Common
{
	public class ConnectionResult : Java.Lang.Object
	{
		public const int Success = 0;
	}

	public class GoogleApiAvailability : Java.Lang.Object
	{
		public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability ();

		public int IsGooglePlayServicesAvailable (Context context)
		{
			return ConnectionResult.Success;
		}

		public bool IsUserResolvableError (int errorCode)
		{
			return false;
		}

		public bool ShowErrorDialogFragment (Activity activity, int errorCode, int requestCode)
		{
			return false;
		}
	}
}

namespace Android.Gms.Common.Apis
{
	public class Api : Java.Lang.Object
	{
	}

	// Connects at once (OnConnected on the UI thread): Play services are always there.
	public class GoogleApiClient : Java.Lang.Object
	{
		readonly IConnectionCallbacks callbacks;

		GoogleApiClient (IConnectionCallbacks callbacks)
		{
			this.callbacks = callbacks;
		}

		public bool IsConnected { get; private set; }

		public interface IConnectionCallbacks : IJavaObject
		{
			void OnConnected (Bundle connectionHint);
			void OnConnectionSuspended (int cause);
		}

		public interface IOnConnectionFailedListener : IJavaObject
		{
			void OnConnectionFailed (Android.Gms.Common.ConnectionResult result);
		}

		public void Connect ()
		{
			// Reports connected at once, before OnConnected runs, whereas Android stays
			// disconnected until the connection completes.
			IsConnected = true;
			Looper.MainLooper.Post (() => {
				if (IsConnected && callbacks != null)
					callbacks.OnConnected (null);
			});
		}

		public void Disconnect ()
		{
			IsConnected = false;
		}

		public class Builder : Java.Lang.Object
		{
			readonly IConnectionCallbacks callbacks;

			public Builder (Context context, IConnectionCallbacks connectedListener, IOnConnectionFailedListener connectionFailedListener)
			{
				callbacks = connectedListener;
			}

			public Builder AddApi (Api api)
			{
				return this;
			}

			public GoogleApiClient Build ()
			{
				return new GoogleApiClient (callbacks);
			}
		}
	}
}

namespace Android.Gms.Location
{
	using Android.Gms.Common.Apis;

	public interface ILocationListener : IJavaObject
	{
		void OnLocationChanged (Android.Locations.Location location);
	}

	public class LocationRequest : Java.Lang.Object
	{
		public const int PriorityBalancedPowerAccuracy = 102;

		/// <summary>
		/// The priority and interval setters ignore their values and only return the request.
		/// </summary>
		public LocationRequest SetPriority (int priority) { return this; }
		public LocationRequest SetInterval (long millis) { return this; }
		public LocationRequest SetFastestInterval (long millis) { return this; }
	}

	public interface IFusedLocationProviderApi : IJavaObject
	{
		Android.Locations.Location GetLastLocation (GoogleApiClient client);
		Task RequestLocationUpdates (GoogleApiClient client, LocationRequest request, ILocationListener listener);
		Task RemoveLocationUpdates (GoogleApiClient client, ILocationListener listener);
	}

	public static class LocationServices
	{
		public static readonly Api API = new Api ();
		public static readonly IFusedLocationProviderApi FusedLocationApi = new Fused ();

		sealed class Fused : Java.Lang.Object, IFusedLocationProviderApi
		{
			public Android.Locations.Location GetLastLocation (GoogleApiClient client)
			{
				return Android.Locations.Location.FromSetting ("fused");
			}

			public Task RequestLocationUpdates (GoogleApiClient client, LocationRequest request, ILocationListener listener)
			{
				var location = GetLastLocation (client);
				// Sends at most one update and never repeats it at the interval, whereas Play
				// services keeps sending them.
				if (location != null)
					Looper.MainLooper.Post (() => listener.OnLocationChanged (location));
				return Task.CompletedTask;
			}

			public Task RemoveLocationUpdates (GoogleApiClient client, ILocationListener listener)
			{
				return Task.CompletedTask;
			}
		}
	}
}

namespace Android.Gms.Ads.Identifier
{
	public static class AdvertisingIdClient
	{
		public class Info : Java.Lang.Object
		{
			public string Id { get; internal set; }
			public bool IsLimitAdTrackingEnabled { get; internal set; }
		}

		// One id per data folder, made on first use and kept with the preferences. The user's
		// "limit ad tracking" choice is the setting ANDROID_LIMIT_AD_TRACKING (1: limited).
		public static Info GetAdvertisingIdInfo (Context context)
		{
			// There is no main-thread check here, whereas the real client throws when it is called
			// on the main thread.
			var prefs = context.GetSharedPreferences ("gms_ads", FileCreationMode.Private);
			var id = prefs.GetString ("adid", null);
			if (id == null) {
				id = Guid.NewGuid ().ToString ();
				prefs.Edit ().PutString ("adid", id).Commit ();
			}
			return new Info { Id = id, IsLimitAdTrackingEnabled = System.Environment.GetEnvironmentVariable ("ANDROID_LIMIT_AD_TRACKING") == "1" };
		}
	}
}
