/*
 * A Label that declares its own int FontSize bindable property, default 0. It hides Label's
 * double-typed FontSize rather than overriding it.
 */
using Xamarin.Forms;

namespace ObdeTec
{
	public class StageWebLabel : Label
	{
		#region Bindable Properties

			public static readonly BindableProperty FontSizeProperty =
				BindableProperty.Create<StageWebLabel, int>( p => p.FontSize, 0);
			
		#endregion

		#region Constructors	

			public StageWebLabel() 
			{

			}
		
		#endregion

		#region Properties
			
			public int FontSize
			{
				get { return (int) GetValue (FontSizeProperty);}
				set { SetValue (FontSizeProperty, value);}
			}
		#endregion
	}
}
