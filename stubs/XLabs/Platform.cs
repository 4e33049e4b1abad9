// Stand-in for XLabs.Platform (not served): the device and geolocation contracts that 002 and 003 name.
// The platform side (AndroidDevice, a geolocator) lives with the Android stand-in.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace XLabs.Platform.Device
{
	public interface IDevice
	{
	}
}

namespace XLabs.Platform.Services.Geolocation
{
	public class Position
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}

	public class PositionErrorEventArgs : EventArgs
	{
	}

	public interface IGeolocator
	{
		bool IsGeolocationEnabled { get; }
		double DesiredAccuracy { get; set; }
		event EventHandler<PositionErrorEventArgs> PositionError;
		Task<Position> GetPositionAsync(int timeout, CancellationToken cancelToken, bool includeHeading);
	}
}
