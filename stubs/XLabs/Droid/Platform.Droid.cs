// Stand-in for XLabs.Platform.Droid (not served): the device that 003's FormsActivity registers, and
// the geolocator that 002's offer list asks DependencyService for. It reads the phone's last known
// location from its LocationManager.
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Locations;

namespace XLabs.Platform.Device
{
	public class AndroidDevice : IDevice
	{
		static IDevice currentDevice;

		public static IDevice CurrentDevice
		{
			get { return currentDevice ?? (currentDevice = new AndroidDevice()); }
		}
	}
}

namespace XLabs.Platform.Services.Geolocation
{
	public class Geolocator : IGeolocator
	{
		LocationManager Manager
		{
			get { return (LocationManager)Application.Context.GetSystemService(Context.LocationService); }
		}

		public bool IsGeolocationEnabled
		{
			get { return Manager.IsProviderEnabled(LocationManager.NetworkProvider) || Manager.IsProviderEnabled(LocationManager.GpsProvider); }
		}

		public double DesiredAccuracy { get; set; }

		public event EventHandler<PositionErrorEventArgs> PositionError;

		/// <summary>
		/// Answers at once with the last known fix; without one it raises PositionError and the task
		/// is cancelled.
		/// </summary>
		public Task<Position> GetPositionAsync(int timeout, CancellationToken cancelToken, bool includeHeading)
		{
			Location location = Manager.GetLastKnownLocation(LocationManager.NetworkProvider) ?? Manager.GetLastKnownLocation(LocationManager.GpsProvider);
			if (location == null)
			{
				if (PositionError != null)
					PositionError(this, new PositionErrorEventArgs());
				return Task.FromCanceled<Position>(new CancellationToken(true));
			}
			return Task.FromResult(new Position { Latitude = location.Latitude, Longitude = location.Longitude });
		}
	}
}
