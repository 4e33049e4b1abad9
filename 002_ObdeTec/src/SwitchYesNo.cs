/*
 * Subclasses Switch without adding any members or behavior of its own.
 */
using Xamarin.Forms;

namespace ObdeTec 
{
	public class SwitchYesNo : Switch
	{
		public SwitchYesNo()
		{
		}
	}
}
