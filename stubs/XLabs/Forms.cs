// Stand-in for XLabs.Forms (not served): the controls that the app's XAML names.
using Xamarin.Forms;

namespace XLabs.Forms.Controls
{
	public class ExtendedEntry : Entry
	{
	}
}
