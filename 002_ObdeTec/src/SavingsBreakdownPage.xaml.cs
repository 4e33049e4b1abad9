/*
 * Shows how one earning cycle's savings split into swipe, survey and shop rows, under a headline
 * total and a title giving the cycle's local start and end days. The constructor builds every row
 * once from the given amount. Only the shop-and-save row is tappable; it opens its own breakdown
 * for the stored end date. ignoreTaps blocks repeat pushes until the page appears again.
 */
using System;

using Xamarin.Forms;

namespace ObdeTec
{
	public partial class SavingsBreakdownPage
	{
		/// <summary>
		/// Set on the first tap and cleared in OnAppearing, so a second tap during navigation
		/// pushes no extra page.
		/// </summary>
		bool ignoreTaps = false;
		/// <summary>
		/// Kept from the constructor so OnTapped can open the shop breakdown for this same cycle.
		/// </summary>
		long earningsEndDate;

		/// <summary>
		/// Builds the breakdown for one cycle: a header row, then the swipe, survey and shop rows.
		/// The headline total is the cycle's earnings plus shop-and-save for the cycle ending at
		/// amount.EarningsEndDate.
		/// </summary>
		public SavingsBreakdownPage(Data.Amount amount)
		{
			InitializeComponent();

			earningsEndDate = amount.EarningsEndDate;

			Data.Profile profile = ObdeTecDatabase.Instance().GetProfile();

			headline.Text = AppConstants.StrTotalSavings;

			items.Children.Add(AddItemHeader(AppConstants.StrSavingHeaderType, AppConstants.StrSavingHeaderAmount));

			int earnings = amount.GetEarnings();
			int shopAndSave = ShopAndSaveDatabase.Instance().GetCurrentBillCycleSavings(amount.EarningsEndDate);
			totalLabel.Text = Utils.GetStringFromAmount(earnings + shopAndSave);

			DateTime earningsEnd = amount.GetEarningsEndDate();
			// The cycle start comes from the profile's sign-up date and this cycle's end. Both
			// ends are shown in local time as an abbreviated month plus a two-digit day.
			DateTime earningsStart = Utils.GetStartEarningDate(profile.GetSignUpStartDate(), earningsEnd);
			Title = earningsStart.ToLocalTime().ToString("MMM dd") + " - " + earningsEnd.ToLocalTime().ToString("MMM dd");

			TapGestureRecognizer gesture = new TapGestureRecognizer ();
			gesture.Tapped += OnTapped;

			// On Android the swipe row always appears, showing zero unless the impression
			// qualified and the goal was met. On other platforms it appears only when the goal is
			// met and SwipeAmount is positive, and it still shows zero if the impression did not
			// qualify. For example, SwipeCount 3 against SwipeGoal 5 gives a zero row on Android
			// and no row elsewhere.
			if (Device.OS == TargetPlatform.Android)
			{
				items.Children.Add(AddItem(AppConstants.StrSwipeAndSave, Utils.GetStringFromAmount((amount.ImpressionQualified && amount.SwipeCount >= amount.SwipeGoal) ? amount.SwipeAmount : 0), false));
			}
			else
			{
				if (amount.SwipeCount >= amount.SwipeGoal && amount.SwipeAmount > 0)
				{
					items.Children.Add(AddItem(AppConstants.StrSwipeAndSave, Utils.GetStringFromAmount((amount.ImpressionQualified && amount.SwipeCount >= amount.SwipeGoal) ? amount.SwipeAmount : 0), false));                  
				}
			}

			items.Children.Add(AddItem(AppConstants.StrAnswerAndSave, Utils.GetStringFromAmount(amount.SurveyAmount), false));

			// Add shop and save earnings; tapping the row opens their breakdown
			Grid shopAndSaveRow = AddItem(AppConstants.StrShopAndSave, Utils.GetStringFromAmount(shopAndSave), true);
			shopAndSaveRow.GestureRecognizers.Add(gesture);
			items.Children.Add(shopAndSaveRow);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			ignoreTaps = false;
		}

		/// <summary>
		/// Header row with two equal-width label columns, then a 1-unit second row whose separator
		/// spans both columns (left 0, right 2, top 1, bottom 2).
		/// </summary>
		private Grid AddItemHeader(String description, String amount)
		{
			Grid grid = new Grid 
			{ 
				VerticalOptions = LayoutOptions.Center,
				RowDefinitions = 
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = new GridLength(1) }
				},
				ColumnDefinitions =  
				{
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
				}
			};

			grid.Children.Add(new Label { Text = description, FontSize = AppConstants.TextMedium, TextColor = AppConstants.DarkGrayColor, HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start }, 0, 0);
			grid.Children.Add(new Label { Text = amount, FontSize = AppConstants.TextMedium, TextColor = AppConstants.DarkGrayColor, HorizontalTextAlignment = Xamarin.Forms.TextAlignment.End }, 1, 0);

			// Divider
			grid.Children.Add(
				new Separator
				{
					Thickness = .5,
					StrokeType = StrokeType.Solid,
					Color = Xamarin.Forms.Color.Silver,
				}
				, 0, 2, 1, 2);

			return grid;
		}

		/// <summary>
		/// Item row with an auto-width description column, a star-width amount column aligned to
		/// the end, and an auto third column. The third column holds the chevron only when asked,
		/// and the separator spans all three columns.
		/// </summary>
		private Grid AddItem(String description, String amount, Boolean chevron)
		{
			Grid grid = new Grid 
			{ 
				VerticalOptions = LayoutOptions.Center,
				RowDefinitions = 
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = new GridLength(1) }
				},
				ColumnDefinitions =  
				{
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) }
				}
			};

			grid.Children.Add(new Label { Text = description, FontSize = AppConstants.TextMedium, TextColor = AppConstants.LightGrayColor, HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start }, 0, 0);
			grid.Children.Add(new LabelFont { Text = amount, TextColor = AppConstants.BlueColor, FontSize = AppConstants.TextMoneyMedium, HorizontalTextAlignment = Xamarin.Forms.TextAlignment.End, FontFamily = AppConstants.FontStagWebMedium }, 1, 0);

			if (chevron)
			{
				grid.Children.Add(new Image { Source = "chevron" }, 2, 0);
			}

			// Divider
			grid.Children.Add(
				new Separator
				{
					Thickness = .5,
					StrokeType = StrokeType.Solid,
					Color = Xamarin.Forms.Color.Silver,
				}
				, 0, 3, 1, 2);

			return grid;
		}

		async void OnTapped(object sender, EventArgs args)
		{
			if (ignoreTaps)
			{
				return;
			}

			// The flag is set before the await, so taps that arrive while the push runs return
			// early.
			ignoreTaps = true;
			await this.Navigation.PushAsync(new ShopAndSaveSavingsPage(earningsEndDate));
		}
	}
}
