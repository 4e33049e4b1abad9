/*
 * Declares the PickerType enum, which has two values: Month and Year.
 */
using Xamarin.Forms;

namespace ObdeTec
{
	public enum PickerType {
		Month,Year
	}
}
