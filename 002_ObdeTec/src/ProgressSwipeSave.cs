/*
 * A ProgressBar with three bindable properties (front colour, back colour and corner radius) that
 * only store values and do no drawing of their own.
 */
using Xamarin.Forms;

namespace ObdeTec
{
	/// <summary>
	/// Progress bar for the swipe goal, drawn with its own front and back colours and corner radius.
	/// </summary>
	public class ProgressSwipeSave : ProgressBar
	{
		/// <summary>
		/// Created with the expression-based Create, which takes the property name from the lambda.
		/// A bar that never sets these gets Color.Default and a radius of 0.
		/// </summary>
		public static readonly BindableProperty BarFrontColorProperty = BindableProperty.Create<ProgressSwipeSave, Color>(p => p.BarFrontColor, Color.Default);

		public static readonly BindableProperty BarBackColorProperty = BindableProperty.Create<ProgressSwipeSave, Color>(p => p.BarBackColor, Color.Default);

		public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create<ProgressSwipeSave, float>(p => p.CornerRadius, 0);

		public ProgressSwipeSave()
		{
		}

		public Color BarFrontColor
		{
			get { return (Color)GetValue(BarFrontColorProperty); }
			set { SetValue(BarFrontColorProperty, value); }
		}

		public Color BarBackColor
		{
			get { return (Color)GetValue(BarBackColorProperty); }
			set { SetValue(BarBackColorProperty, value); }
		}

		public float CornerRadius
		{
			get { return (float)GetValue(CornerRadiusProperty); }
			set { SetValue(CornerRadiusProperty, value); }
		}
	}
}
