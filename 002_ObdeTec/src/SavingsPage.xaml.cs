/*
 * Lists savings per earning cycle under a running total, adding a year header wherever the cycle
 * start year changes. The constructor reads the profile and stored amounts, reverses the list, and
 * adds a tappable row for each kept amount, storing an index on the row itself. One shared
 * recognizer routes every tap to OnTapped, which reads that index to pick an entry from amounts
 * and open its breakdown page. ignoreTaps blocks a second push until the page appears again.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

namespace ObdeTec
{
    public partial class SavingsPage
    {
        /// <summary>
        /// Set on a tap and cleared in OnAppearing, so repeated taps during navigation push only
        /// one page.
        /// </summary>
        bool ignoreTaps = false;
        /// <summary>
        /// Kept as a field so OnTapped can still look up entries after the constructor returns.
        /// </summary>
        List<Data.Amount> amounts;

        public SavingsPage()
        {
            InitializeComponent();

            // Logs a page-view metric each time the page is constructed, not on each appearance.
            ClientLog.Instance().RecordMetric(AppConstants.MetricPageViewed, "{\"name\":\"Savings\"}", Data.Metric.eFlags.SendBuddy);

            Data.Profile profile = ObdeTecDatabase.Instance().GetProfile();
            amounts = ObdeTecDatabase.Instance().GetAmounts();

            headline.Text = AppConstants.StrTotalSavingsSoFar;

            items.Children.Add(AddItemHeader(AppConstants.StrSavingHeaderDesc, AppConstants.StrSavingHeaderAmount));

            // year starts at the current year. Cycles that start this year get no header, and the
            // first cycle that starts in an earlier year adds that year's header.
            DateTime now = Utils.TimeNow();
            int year = now.Year;

            TapGestureRecognizer gesture = new TapGestureRecognizer ();
            gesture.Tapped += OnTapped;

            // Counts only the rows that are actually added, and each row keeps its count in index.
            int index = 0;
            // This reverses the field in place, so amounts stays newest first and OnTapped
            // indexes into this order.
            amounts.Reverse();

            int totalSavings = 0;

            foreach (Data.Amount amount in amounts)
            {
                // Amounts whose end value is below this fixed cutoff are skipped entirely: they
                // get no row, no index and add nothing to the total.
                if (amount.EarningsEndDate < 130646232730000000L)
                {
                    continue;
                }

                int cycleEarning = amount.GetEarnings();
                // Each row shows the cycle's earnings plus shop-and-save, the same sum the
                // breakdown page shows as its total.
                cycleEarning += ShopAndSaveDatabase.Instance().GetCurrentBillCycleSavings(amount.EarningsEndDate);
                totalSavings += cycleEarning;

                DateTime earningsEnd = amount.GetEarningsEndDate();
                DateTime earningsStart = Utils.GetStartEarningDate(profile.GetSignUpStartDate(), earningsEnd);

                // A header is added once per change of start year. For example, two cycles that
                // both start in the previous year produce a single header before the first of
                // them.
                if (earningsStart.Year != year)
                {
                    year = earningsStart.Year;
                    items.Children.Add(AddItemHeader(earningsStart.Year.ToString(), String.Empty));
                }

                String label = earningsStart.ToLocalTime().ToString("MMM dd") + " - " + earningsEnd.ToLocalTime().ToString("MMM dd");
                // Only the row with index 0 gets a second line reading in progress. The amount
                // shown is the cycle sum built above.
                var row = AddItem(label + ((index == 0) ? "\nin progress" : String.Empty), Utils.GetStringFromAmount(cycleEarning));
                row.index = index;
                row.GestureRecognizers.Add(gesture);

                items.Children.Add(row);
                index++;
            }

            // The headline sums the shown rows only, so skipped amounts do not count toward it.
            totalLabel.Text = Utils.GetStringFromAmount(totalSavings);

            NavigationPage.SetBackButtonTitle (this, AppConstants.StrAppBarBack);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ignoreTaps = false;
        }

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
        /// A Grid that carries its row number, so a single shared gesture recognizer can tell rows
        /// apart through the sender.
        /// </summary>
        private class SavingItemGrid : Grid
        {
            public int index;
        }

        /// <summary>
        /// Unlike the header, every item row has a chevron. The amount label fills the row height
        /// and centres its text, so it stays centred beside a two-line description.
        /// </summary>
        private SavingItemGrid AddItem(String description, String amount)
        {
            SavingItemGrid grid = new SavingItemGrid 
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
            grid.Children.Add(new LabelFont { Text = amount, TextColor = AppConstants.BlueColor, FontSize = AppConstants.TextMoneyMedium, HorizontalTextAlignment = Xamarin.Forms.TextAlignment.End, FontFamily = AppConstants.FontStagWebMedium, VerticalOptions = LayoutOptions.FillAndExpand, VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center }, 1, 0);

            grid.Children.Add(new Image { Source = "chevron" }, 2, 0);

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

            ignoreTaps = true;
            // sender is the grid the shared recognizer is attached to, and its index is used to
            // pick the entry from amounts.
            SavingItemGrid item = (SavingItemGrid)sender;
            if (item != null)
            {
                await this.Navigation.PushAsync(new SavingsBreakdownPage(amounts[item.index]));
            }
            else
            {
                // Clears the flag when there is no row, so later taps can still navigate.
                ignoreTaps = false;
            }
        }
    }
}
