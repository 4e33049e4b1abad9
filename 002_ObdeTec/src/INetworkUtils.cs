/*
 * Contract that reports connection availability, Wi-Fi connection and airplane mode as booleans.
 */
namespace ObdeTec
{
	public interface INetworkUtils
	{
		bool IsConnectionAvailable();

		bool IsConnectedToWifi();

		bool IsAirplaneModeOn();
	}
}
