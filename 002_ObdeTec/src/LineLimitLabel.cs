/*
 * A Label with a bindable integer LineLimit, default 1. This class stores it without enforcing it.
 */
using Xamarin.Forms;

namespace ObdeTec
{
	public class LineLimitLabel : Label
	{
		public static readonly BindableProperty LineLimitProperty = BindableProperty.Create<LineLimitLabel, int> (p => p.LineLimit, 1);

		public LineLimitLabel ()
		{
		}

		public int LineLimit 
		{
			get { return (int) GetValue (LineLimitProperty);}
			set { SetValue (LineLimitProperty, value);}
		}
	}
}
