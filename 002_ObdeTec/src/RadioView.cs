/*
 * Draws a radio-style option: two 24x24 images at the same spot, only one visible, with a label 35
 * units to the right. Setting Selected swaps which image shows, and setting Title updates the
 * label. The bindable properties' changing callbacks pass bound values into these setters, so
 * bindings update the visuals too.
 */
using Xamarin.Forms;

namespace ObdeTec
{
	public class RadioView : ContentView
	{
		/// <summary>
		/// Binding changes reach the label only through this callback, since SetValue alone does
		/// not touch label.Text.
		/// </summary>
		public static BindableProperty TitleProperty = BindableProperty.Create<RadioView, string>(ctrl => ctrl.Title, string.Empty, propertyChanging: (bindable, oldValue, newValue) =>
			{
				var ctrl = (RadioView)bindable;
				ctrl.Title = newValue;
			});

		public static BindableProperty SelectedProperty = BindableProperty.Create<RadioView, bool>(ctrl => ctrl.Selected, false, propertyChanging: (bindable, oldValue, newValue) =>
			{
				var ctrl = (RadioView)bindable;
				ctrl.Selected = newValue;
			});

		Label label;
		Image radioOn;
		Image radioOff;

		public RadioView()
		{
			var layout = new RelativeLayout();

			// It starts hidden so the first look matches Selected's default of false.
			radioOn = new Image
			{
				Source = "radioon.png",
				InputTransparent = true,
				IsVisible = false
			};

			radioOff = new Image
			{
				Source = "radiooff.png",
				InputTransparent = true,
			};

			label = new Label
			{
				Text = Title,
				TextColor = AppConstants.DarkGrayColor,
				FontSize = AppConstants.TextSmallPlus,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center,
				InputTransparent = true,
			};

			layout.Children.Add(radioOn,
				Constraint.Constant(0),
				Constraint.Constant(0),
				Constraint.Constant(24),
				Constraint.Constant(24));

			layout.Children.Add(radioOff,
				Constraint.Constant(0),
				Constraint.Constant(0),
				Constraint.Constant(24),
				Constraint.Constant(24));

			// Height is fixed at 24 so the text lines up with the images.
			layout.Children.Add(label,
			                   Constraint.Constant(35),
			                   Constraint.Constant(0),
			                   Constraint.RelativeToParent(parent => parent.Width),
			                   Constraint.RelativeToParent(parent => 24));

			Content = layout;
		}

		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set
			{
				SetValue(TitleProperty, value);
				label.Text = value;
			}
		}

		public bool Selected
		{
			get { return (bool)GetValue(SelectedProperty); }
			set
			{
				SetValue(SelectedProperty, value);
				// After either branch, exactly one of the two images is visible.
				if (value)
				{
					radioOn.IsVisible = true;
					radioOff.IsVisible = false;
				}
				else
				{
					radioOn.IsVisible = false;
					radioOff.IsVisible = true;
				}
			}
		}
	}
}
