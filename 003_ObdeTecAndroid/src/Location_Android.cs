/*
 * Opens the system location settings screen for ILocation and wraps the fused location provider
 * for the rest of the app. LocationHelper connects a GoogleApiClient in Start. Once that client
 * connects, it asks for balanced-power updates no more often than every three hours and passes
 * each fix to the LocationChanged delegate. GetLastPosition reads the provider's cached fix on
 * demand, and Dispose stops the updates and disconnects.
 */
using System;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Locations;
using Android.Runtime;
using Android.OS;
using Android.Provider;

[assembly: Xamarin.Forms.Dependency(typeof(ObdeTec.Android.Location_Android))]

namespace ObdeTec.Android
{
	public class Location_Android : ILocation
	{
		public Location_Android ()
		{
		}

		public void EnableLocationServices ()
		{
			Intent intent = new Intent ("android.settings.LOCATION_SOURCE_SETTINGS");
			Xamarin.Forms.Forms.Context.StartActivity (intent);
		}
	}

	//  Can be started before we have a phone number
	public class LocationHelper : Java.Lang.Object, GoogleApiClient.IConnectionCallbacks, GoogleApiClient.IOnConnectionFailedListener, global::Android.Gms.Location.ILocationListener
	{
		private GoogleApiClient apiClient;
		public const int TimeInMilliSeconds = 10800000; // 3 hours

		public Action<double, double> LocationChanged;
		private Context context;

		public LocationHelper (Context context)
		{
			this.context = context;
		}

		public void Start ()
		{
			apiClient = new GoogleApiClient.Builder (context, this, this).AddApi (LocationServices.API).Build ();
			apiClient.Connect ();
		}

		public void GetLastPosition (out double lat, out double lng)
		{
			// Both outputs stay 0.0 when no fix is cached or the call throws, so callers cannot
			// tell either case from a real position of 0,0.
			lat = lng = 0.0;
			try {
				global::Android.Locations.Location location = LocationServices.FusedLocationApi.GetLastLocation (apiClient);
				if (location != null) {
					lat = location.Latitude;
					lng = location.Longitude;
				}
			} catch (Exception) {
			}
		}

		protected override void Dispose (bool disposing)
		{
			LocationServices.FusedLocationApi.RemoveLocationUpdates (apiClient, this);
			apiClient.Disconnect ();
			apiClient = null;
			base.Dispose (disposing);
		}

		//  Connection interface
		public async void OnConnected (Bundle connectionHint)
		{
			LocationRequest locationRequest = new LocationRequest ();
			locationRequest.SetPriority (LocationRequest.PriorityBalancedPowerAccuracy);
			// When the application in the background, don't excessively poll for updated locations
			locationRequest.SetFastestInterval (TimeInMilliSeconds);
			// The interval and the fastest interval are equal, so updates are neither requested
			// nor accepted more often than every three hours.
			locationRequest.SetInterval (TimeInMilliSeconds);

			await LocationServices.FusedLocationApi.RequestLocationUpdates (apiClient, locationRequest, this);
		}

		public void OnConnectionFailed (global::Android.Gms.Common.ConnectionResult result)
		{
		}

		public void OnConnectionSuspended (int cause)
		{
		}

		// ILocationListener interface
		public void OnLocationChanged (global::Android.Locations.Location location)
		{
			// With no subscriber, the fix is dropped.
			if (LocationChanged != null)
				LocationChanged (location.Latitude, location.Longitude);
		}
	}
}
