/*
 * Subclasses Button without adding any members or behavior of its own.
 */
using Xamarin.Forms;

namespace ObdeTec
{
	public class ButtonFont : Button
	{
		public ButtonFont ()
		{
		}
	}
}
