/*
 * Shows the user's savings as rows of icon, title and amount for swiping, answering and shopping.
 * The constructor logs a page view, builds the rows through AddRow and keeps each returned amount
 * label in a field. DisplayData then fills those labels from the stored Amount and the current
 * bill cycle's shop savings. While the page is visible, DisplayData is registered with the
 * database's change observers, so saved changes refresh the amounts.
 */
using ObdeTec.Data;
using System;
using Xamarin.Forms;

namespace ObdeTec
{
	public class EarningsPage : ContentPage
	{
		LabelFont swipeAndSave;
		LabelFont answerAndSave;
		LabelFont shopAndSave;

		/// <summary>
		/// Only command 1 opens the about page; any other value does nothing.
		/// </summary>
		async void ToolbarNavigate(int command)
		{
			switch (command)
			{
				case 1: await Navigation.PushAsync (new AboutPage ()); break;
			}
		}
		void SetupToolbar()
		{
			ToolbarItems.Clear ();

			ToolbarItems.Add (new ToolbarItem {
				Icon = "action_bar_button_settings.png",
				Order = ToolbarItemOrder.Primary,
				Command = new Command (() => {
					// Passes 0, which ToolbarNavigate ignores.
					ToolbarNavigate (0);
				})
			});
		}
		public EarningsPage()
		{
			ClientLog.Instance ().RecordMetric (AppConstants.MetricPageViewed, "{\"name\":\"Earnings\"}", Metric.eFlags.SendBuddy);

			Title = AppConstants.StrObdeTec;

			var stackLayout = new StackLayout { Spacing = 0, Padding = 10, VerticalOptions = LayoutOptions.FillAndExpand };

			// Android always shows the swipe row; elsewhere only once the swipe goal is reached.
			if (Device.OS == TargetPlatform.Android)
			{
				swipeAndSave = AddRow ("home_icon_swipe", AppConstants.StrSwipeAndSave, stackLayout);
			}
			else
			{
				Amount model = ObdeTecDatabase.Instance().GetAmount();
				// The row needs both a reached goal and a positive amount. For example, 12 swipes
				// against a goal of 10 with an amount of 0 adds no row, which leaves swipeAndSave
				// null.
				if (model.SwipeCount >= model.SwipeGoal && model.SwipeAmount > 0)
				{
					swipeAndSave = AddRow ("home_icon_swipe", AppConstants.StrSwipeAndSave, stackLayout);
				}
			}
			answerAndSave = AddRow ("home_icon_answer", AppConstants.StrAnswerAndSave, stackLayout);
			shopAndSave = AddRow ("home_icon_shop", AppConstants.StrShopAndSave, stackLayout);


			// Build the page.
			this.Content = stackLayout;

			ToolbarItems.Clear ();

			// Fills the labels once right away, because the observer is only attached later, in
			// OnAppearing.
			DisplayData ();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing ();
			ObdeTecDatabase.Instance ().DataChangedObservers += DisplayData;
		}
		protected override void OnDisappearing()
		{
			base.OnDisappearing ();
			// Pairs with the subscription in OnAppearing, so each appearance adds exactly one
			// registration and each disappearance removes it.
			ObdeTecDatabase.Instance ().DataChangedObservers -= DisplayData;
		}

		void DisplayData()
		{
			// The label updates run through BeginInvokeOnMainThread, so DisplayData can be called
			// from whichever thread raises the data-changed notification.
			Device.BeginInvokeOnMainThread (() =>
			{
				Amount amount = ObdeTecDatabase.Instance().GetAmount();

				// Calculate shopping savings for the current bill cycle
				int shopCycleTotal = ShopAndSaveDatabase.Instance ().GetCurrentBillCycleSavings (amount.EarningsEndDate);

				// Display values.
				if (swipeAndSave != null)
				{
					// Below the goal the row shows zero; for example, 8 of 10 swipes displays 0
					// whatever SwipeAmount holds.
					if (amount.SwipeCount >= amount.SwipeGoal)
					{
						swipeAndSave.Text = Utils.GetStringFromAmount (amount.SwipeAmount);
					}
					else
					{
						swipeAndSave.Text = Utils.GetStringFromAmount (0);
					}
				}
				answerAndSave.Text = Utils.GetStringFromAmount(amount.SurveyAmount);
				shopAndSave.Text = Utils.GetStringFromAmount(shopCycleTotal);
			});
		}

        LabelFont AddRow(string icon, string label, StackLayout stackLayout)
		{
			// Row 0 holds the content and row 1 is a fixed 10-unit strip for the separator. The
			// star-sized middle column takes the remaining width, which pushes the amount to the
			// right edge.
			Grid grid = new Grid {
				RowDefinitions = 
				{
					new RowDefinition { Height = GridLength.Auto},
					new RowDefinition { Height = new GridLength(10) },
				},
				ColumnDefinitions = 
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = GridLength.Auto }
				}
			};

			// icon
			grid.Children.Add (new Image {
				Source = icon,
				HeightRequest = 50,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			}, 0,0);

			// label
			grid.Children.Add(new Label
			{
				Text = label,
				TextColor = AppConstants.BlueColor,
				FontSize = AppConstants.TextMedium,
				VerticalOptions = LayoutOptions.CenterAndExpand
			}, 1, 0);

			// dollars
			LabelFont moneyLabel = new LabelFont()
			{
                Text = Utils.GetStringFromAmount(0),
				TextColor = AppConstants.BlueColor,
				FontSize = AppConstants.TextMoneyMedium,
				VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.End,
				FontFamily = AppConstants.FontStagWebMedium
			};
			grid.Children.Add(moneyLabel, 2, 0);

			// separator
			grid.Children.Add(new Separator { Thickness = 0.5, StrokeType = StrokeType.Solid, Color = Color.Silver }, 0, 3, 1, 2);

			stackLayout.Children.Add(grid);
            return moneyLabel;
        }
	}
}
