/*
 * A Label with a bindable IsUnderline flag, false by default. This class stores it but never acts
 * on it.
 */
using Xamarin.Forms;

namespace ObdeTec
{
	public class LabelFont : Label
	{
		public static readonly BindableProperty IsUnderlineProperty = BindableProperty.Create<LabelFont, bool> (p => p.IsUnderline, false);
		
		public LabelFont () {
		}

		public bool IsUnderline
		{
			get { return (bool) GetValue (IsUnderlineProperty);}
			set { SetValue (IsUnderlineProperty, value);}
		}
	}
}
