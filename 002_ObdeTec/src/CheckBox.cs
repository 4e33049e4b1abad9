using System;
using Xamarin.Forms;

namespace ObdeTec
{
	/// <summary>
	/// A check box. Checked holds its state and CheckedChanged reports every change with the new
	/// value; a tap toggles it while it is enabled.
	/// </summary>
	public class CheckBox : View
	{
		public static readonly BindableProperty CheckedProperty = BindableProperty.Create<CheckBox, bool>(p => p.Checked, false, propertyChanged: (bindable, oldValue, newValue) =>
			{
				var handler = ((CheckBox)bindable).CheckedChanged;
				if (handler != null)
					handler(bindable, newValue);
			});

		public event EventHandler<bool> CheckedChanged;

		public CheckBox()
		{
			var tap = new TapGestureRecognizer();
			tap.Tapped += (sender, e) =>
			{
				if (IsEnabled)
					Checked = !Checked;
			};
			GestureRecognizers.Add(tap);
		}

		public bool Checked
		{
			get { return (bool)GetValue(CheckedProperty); }
			set { SetValue(CheckedProperty, value); }
		}
	}
}
