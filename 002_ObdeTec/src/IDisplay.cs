/*
 * Contract that exposes the device screen width and height as floats.
 */
namespace ObdeTec
{
	public interface IDisplay
	{
		float ScreenWidth ();

		float ScreenHeight ();
	}
}
