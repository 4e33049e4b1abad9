// Stands in for the Android side of XLabs.Forms: the application activity that FormsActivity
// derives from, and the app object that SetIoc initialises with it.
using Android.App;
using Xamarin.Forms.Platform.Android;

namespace XLabs.Forms
{
	public class XFormsApplicationDroid : FormsApplicationActivity
	{
	}

	public class XFormsAppDroid
	{
		public Activity AppContext { get; private set; }

		public void Init (Activity context)
		{
			AppContext = context;
		}
	}
}
