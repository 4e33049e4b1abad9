/*
 * Builds a two-column savings table for the bill cycle ending at earningsEndDate: a header row,
 * then one row for card-linked savings and one for affiliate savings. Each row is a self-contained
 * Grid made by one of the two builder methods. The builders return the grid, and the constructor
 * appends it to the items container in display order. Both builders draw a thin separator under
 * their content and differ only in column sizing and label styling.
 */
using Xamarin.Forms;

namespace ObdeTec
{
	using Xamarin.Forms.Xaml;

	public partial class ShopAndSaveSavingsPage : ContentPage
	{
		public ShopAndSaveSavingsPage(long earningsEndDate)
		{
			InitializeComponent();

            // Rows show in the order they are added, so the header goes in before the data rows.
            items.Children.Add(AddItemHeader(AppConstants.StrSavingHeaderType, AppConstants.StrSavingHeaderAmount));
            // The two queries differ only in the offer-type key passed with the cycle end date.
            var cardLinked = ShopAndSaveDatabase.Instance().GetCurrentBillCycleSavings(earningsEndDate, "cardLinkedOffers");
            var affiliate = ShopAndSaveDatabase.Instance().GetCurrentBillCycleSavings(earningsEndDate, "affiliateOffers");
            items.Children.Add(AddItem(AppConstants.StrCardLinkedOffers, Utils.GetStringFromAmount(cardLinked)));
            items.Children.Add(AddItem(AppConstants.StrGroupon, Utils.GetStringFromAmount(affiliate)));

            NavigationPage.SetBackButtonTitle(this, AppConstants.StrAppBarBack);
		}

        /// <summary>
        /// Despite its name, this returns the grid instead of adding it. Two equal star columns
        /// split the width in half, so the captions sit at the left and right edges.
        /// </summary>
        private Grid AddItemHeader(string description, string amount)
        {
            // Row 0 sizes to the labels, and row 1 is a fixed one-unit strip holding only the
            // separator.
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                RowDefinitions = 
                {
                    new RowDefinition{ Height = GridLength.Auto},
                    new RowDefinition{ Height = 1}
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star)}
                }
            };

            grid.Children.Add (
                new Label
                {
                    Text = description,
                    FontSize = AppConstants.TextMedium,
                    TextColor = AppConstants.DarkGrayColor,
                    HorizontalTextAlignment = TextAlignment.Start,
                },
                0,
                0
            );
            grid.Children.Add (
                new Label
                {
                    Text = amount,
                    FontSize = AppConstants.TextMedium,
                    TextColor = AppConstants.DarkGrayColor,
                    HorizontalTextAlignment = TextAlignment.End,
                },
                1,
                0
            );

            // With the left, right, top, bottom overload, the separator runs from column 0 to 2
            // and from row 1 to 2, so it spans both columns of the second row.
            grid.Children.Add (
                new Separator
                {
                    Thickness = 0.5,
                    StrokeType = StrokeType.Solid,
                    Color = Color.Silver
                },
                0,
                2,
                1,
                2
            );

            return grid;
        }

        private Grid AddItem(string description, string amount)
        {
            // Unlike the header, the first column is Auto, so the description takes its natural
            // width and the star column gives all remaining width to the end-aligned amount.
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                RowDefinitions = 
                {
                    new RowDefinition{ Height = GridLength.Auto},
                    new RowDefinition{ Height = 1}
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Auto)},
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star)}
                }
            };

            grid.Children.Add (
                new Label
                { 
                    Text = description,
                    FontSize = AppConstants.TextMedium,
                    TextColor = AppConstants.LightGrayColor,
                    HorizontalTextAlignment = TextAlignment.Start
                }, 
                0,
                0
            );
            // The amount gets the money font size, the named font family and blue, setting it
            // apart from the gray description.
            grid.Children.Add (
                new LabelFont
                {
                    Text = amount,
                    TextColor = AppConstants.BlueColor,
                    FontSize = AppConstants.TextMoneyMedium,
                    HorizontalTextAlignment = TextAlignment.End,
                    FontFamily = AppConstants.FontStagWebMedium
                }, 
                1,
                0
            );

            grid.Children.Add (
                new Separator
                {
                    Thickness = 0.5,
                    StrokeType = StrokeType.Solid,
                    Color = Color.Silver
                }, 
                0, 
                2, 
                1, 
                2
            );

            return grid;
        }
	}
}
