/*
 * Subclasses Label without adding any members or behavior of its own.
 */
using Xamarin.Forms;

namespace ObdeTec

{
	public class MoneyLabel : Label
	{
		public MoneyLabel ()
		{
		}
	}
}
