/*
 * Reports the screen size in density-independent units by dividing raw pixels by the display
 * density, e.g. 1080 pixels at density 3.0 gives 360.
 */
[assembly: Xamarin.Forms.Dependency(typeof(ObdeTec.Android.Display_Android))]

namespace ObdeTec.Android
{
	public class Display_Android : IDisplay
	{
		public Display_Android ()
		{
		}

		public float ScreenWidth ()
		{
			return Xamarin.Forms.Forms.Context.Resources.DisplayMetrics.WidthPixels / Xamarin.Forms.Forms.Context.Resources.DisplayMetrics.Density;
		}

		public float ScreenHeight ()
		{
			return Xamarin.Forms.Forms.Context.Resources.DisplayMetrics.HeightPixels / Xamarin.Forms.Forms.Context.Resources.DisplayMetrics.Density;
		}
	}
}
