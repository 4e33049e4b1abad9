/*
 * Debug screen that shows the stored swipe count and adds ten swipes per button press, rereading
 * the count for the label after each press.
 */
using System;
using Xamarin.Forms;
using ObdeTec.Data;

namespace ObdeTec
{
    public class DebugPage : ContentPage
    {
        /// <summary>
        /// Kept as a field so the click handler can rewrite the count after the constructor has
        /// built the page.
        /// </summary>
        Label label;

        public DebugPage() 
        {
            Amount model = ObdeTecDatabase.Instance().GetAmount();

            Button addSwipesButton = new Button()
            {
                Text = "Add 10 swipes",
                Font = Font.SystemFontOfSize (NamedSize.Large),
                BorderWidth = 1,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            addSwipesButton.Clicked += OnButtonClicked;

            label = new Label()
            {
                Text = "Swipes=" + model.SwipeCount.ToString(),
                FontSize = AppConstants.TextMedium,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            // Top padding is 20 on iOS and 0 on Android and Windows Phone, following the
            // OnPlatform argument order.
            Padding = new Thickness (10, Device.OnPlatform (20, 0, 0), 10, 5);

            StackLayout stackLayout = new StackLayout();
            stackLayout.Children.Add(addSwipesButton);
            stackLayout.Children.Add(label);

            // Build the page.
            this.Content = stackLayout;
        }

        void OnButtonClicked(object sender, EventArgs e)
        {
            // Swipes are added through ClientLog one at a time. The amount is then reread from the
            // database rather than adding 10 to the old label value.
            for(int i = 0; i < 10; i++)
                ClientLog.Instance().IncrementSwipeCount();
            Amount model = ObdeTecDatabase.Instance().GetAmount();
            label.Text = "Swipes=" + model.SwipeCount.ToString();
        }
    }
}
