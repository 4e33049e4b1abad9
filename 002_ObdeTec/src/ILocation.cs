/*
 * Contract with a single method that enables the platform's location services.
 */
namespace ObdeTec
{
	public interface ILocation
	{
		void EnableLocationServices ();
	}
}
