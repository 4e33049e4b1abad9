using Xamarin.Forms;

namespace ObdeTec
{
	/// <summary>
	/// Filled box showing an offer's savings above a short text.
	/// </summary>
	public class SavingsBox : View
	{
		public static readonly BindableProperty SavingsProperty = BindableProperty.Create<SavingsBox, string>(p => p.Savings, default(string));

		public SavingsBox()
		{
		}

		public Color Color { get; set; }

		public string Text { get; set; }

		public string Savings
		{
			get { return (string)GetValue(SavingsProperty); }
			set { SetValue(SavingsProperty, value); }
		}
	}
}
