/*
 * An Image with a bindable ImageUrl string, null by default. Nothing in this class reads it.
 */
using Xamarin.Forms;

namespace ObdeTec
{
	public class FastImage : Image
	{
		public static readonly BindableProperty ImageUrlProperty = BindableProperty.Create<FastImage, string> (p => p.ImageUrl, default( string ));

		public FastImage () {
		}

		public string ImageUrl {
			get { return ( string )GetValue (ImageUrlProperty); }
			set { SetValue (ImageUrlProperty, value); }
		}
	}
}
