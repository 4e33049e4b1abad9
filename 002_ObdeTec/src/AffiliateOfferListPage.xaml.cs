/*
 * Shows a list of affiliate offers from AffiliatesListViewModel, with a location filter and a
 * category filter above the list. Each filter pushes a ListPickerPage and gets the chosen id back
 * through the MessagingCenter message "OnListPickerCompleted", and the picker field tells the one
 * handler which filter it belongs to. Picker ids are list index + 1, with 0 kept for "use my
 * location" or "all offers". Choosing an id applies the filter, either through the database or
 * through the view model, and then reloads. List cells are built in code, with a separate layout
 * for Android and for iOS, and a footer button loads more offers.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using ObdeTec.ShopAndSave;
using ObdeTec.Data;
using System.Linq;

namespace ObdeTec
{
	public partial class AffiliateOfferListPage : ContentPage
	{
		/// <summary>
		/// Set as the page's BindingContext, so the list's "List" and "ItemSelectedCommand"
		/// bindings resolve against it; it also gets a reference back to this page.
		/// </summary>
		AffiliatesListViewModel viewModel;
		/// <summary>
		/// Read fresh each time the location picker opens; OnListPickerCompleted indexes it with
		/// idSelected - 1, so it must match what the picker showed.
		/// </summary>
		List<AffiliateDivision> divisionList;

		/// <summary>
		/// Called only on iOS when "use my location" is chosen, with a callback; passing true to it
		/// fetches the position and reloads. It must be assigned before then, since it is invoked
		/// without a null check.
		/// </summary>
		public Action<Action<bool>> AppLocationDeniedAccess;
		public Func<bool> AppLocationNotDetermined;

		/// <summary>
		/// Set by both filter taps and by OnItemSelected before they navigate, and cleared in
		/// OnAppearing, so a second tap during a push cannot open another page.
		/// </summary>
		bool ignoreTaps;
		/// <summary>
		/// Records which picker is open so OnListPickerCompleted knows how to read the returned id;
		/// it is set back to None after every result.
		/// </summary>
		ePicker picker = ePicker.None;
		/// <summary>
		/// The id preselected when the picker opened; a result equal to it counts as no change, and
		/// no reload happens.
		/// </summary>
		int pickerSelectedindex = 0;

		List<AffiliateCategoryUI> categoryList;

		public AffiliateOfferListPage( string category = null, string subcategory = null )
		{
			ClientLog.Instance().RecordMetric( AppConstants.MetricAffliliateOfferMallViewed, string.Empty, Metric.eFlags.SendBuddy );

			InitializeComponent ();

			Title = AppConstants.StrGroupon;
			Icon = "home_icon_shop.png";

			// The optional category and subcategory become the view model's starting filter.
			viewModel = new AffiliatesListViewModel( category, subcategory );
			viewModel.CurrentPage = this;
			BindingContext = viewModel;

			list.SetBinding( ItemsView<Cell>.ItemsSourceProperty, "List" );
			list.SetBinding( BindableListView.ItemClickedCommandProperty, new Binding( "ItemSelectedCommand" ) );

			// On iOS the same recognizer is added to both the tap area and the filter view, so
			// either one opens the picker.
			var tapLocationGestureRecognizer = new TapGestureRecognizer();
			tapLocationGestureRecognizer.Tapped += OnLocationFilterTapped;
			locationFilterTap.GestureRecognizers.Add( tapLocationGestureRecognizer );

			if( Device.OS == TargetPlatform.iOS )
			{
				locationFilter.GestureRecognizers.Add( tapLocationGestureRecognizer );
			}

			var tapOfferGestureRecognizer = new TapGestureRecognizer();
			tapOfferGestureRecognizer.Tapped += OnOfferFilterTapped;
			offerFilterTap.GestureRecognizers.Add( tapOfferGestureRecognizer );

			if( Device.OS == TargetPlatform.iOS )
			{
				offerFilter.GestureRecognizers.Add( tapOfferGestureRecognizer );
			}

			// Android cells show an Image bound to "Logo" over a placeholder, while iOS cells use
			// a FastImage bound to "ImageUrl".
			if( Device.OS == TargetPlatform.Android )
				list.ItemTemplate = ListDataTemplateAndroid();
			else
				list.ItemTemplate = ListDataTemplateIOS();

			if( Device.OS == TargetPlatform.iOS )
			{
				// iOS cells draw their own hairline at the top of each cell instead of using the
				// list separator.
				list.SeparatorVisibility = SeparatorVisibility.None;
			}


			NavigationPage.SetBackButtonTitle( this, AppConstants.StrAppBarBack );
			
			MakeCategoryList();

			// The first load uses LoadData(false), the same call the Load More button makes;
			// filter changes call LoadData(true).
			viewModel.LoadData( false );

			ShowFooter();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Re-enables taps once the picker or the offer page has been popped.
			ignoreTaps = false;
		}

		async void OnLocationFilterTapped( object sender, EventArgs args )
		{
			if( ignoreTaps )
				return;

			ignoreTaps = true;

			UIData uiData = ShopAndSaveDatabase.Instance().GetUIData();
			divisionList = ShopAndSaveDatabase.Instance().GetAffiliateDivisions();
			// Slot 0 is "use my location" and division i gets id i + 1. For example, with 3
			// divisions the ids run 0 to 3, and picking 2 selects divisionList[1].
			ListPickerPage.ItemContent[] itemContent = new ListPickerPage.ItemContent[ divisionList.Count + 1 ];
			itemContent[ 0 ] = new ListPickerPage.ItemContent()
			{
				Id = 0,
				SelectedIcon = "location_selected",
				UnSelectedIcon = "location_unselected",
				Title = AppConstants.StrUseMyLocation
			};
			// With no stored division name nothing is preselected; otherwise "use my location" is
			// preselected unless a division name matches below.
			pickerSelectedindex = ( uiData.DivisionName == null ) ? -1 : 0;
			for( int i = 0; i < divisionList.Count; i++ )
			{
				itemContent[ i + 1 ] = new ListPickerPage.ItemContent()
				{
					Id = i + 1,
					Title = divisionList[ i ].Name
				};
				if( uiData != null && uiData.DivisionName == divisionList[ i ].Name )
					pickerSelectedindex = i + 1;
			}
			picker = ePicker.Location;

			// Subscribes before pushing the picker; the handler unsubscribes again when the result
			// comes back.
			MessagingCenter.Subscribe<ListPickerPage, int>( this, "OnListPickerCompleted", OnListPickerCompleted );

			await Navigation.PushAsync( new ListPickerPage( AppConstants.StrChooseLocation, itemContent, pickerSelectedindex ) );
		}

		async void OnOfferFilterTapped( object sender, EventArgs args )
		{
			if( ignoreTaps )
				return;

			ignoreTaps = true;

			// Category ids follow the same index + 1 scheme, with 0 meaning all offers. They index
			// categoryList, whose order is fixed once in the constructor. A filter that matches no
			// entry preselects nothing (-1), so all offers can still be picked to clear it.
			ListPickerPage.ItemContent[] itemContent = new ListPickerPage.ItemContent[ categoryList.Count + 1 ];
			itemContent[ 0 ] = new ListPickerPage.ItemContent() { Id = 0, Title = AppConstants.StrAllOffers };
			// "All offers" is preselected only when there is no category and the subcategory text
			// equals the "all offers" string itself.
			pickerSelectedindex = ( viewModel.CategoryFilterText == null && viewModel.SubCategoryFilterText == AppConstants.StrAllOffers ) ? 0 : -1;
			for( int i = 0; i < categoryList.Count; i++ )
			{
				itemContent[ i + 1 ] = new ListPickerPage.ItemContent()
				{
					Id = i + 1,
					Title = viewModel.TidyName( categoryList[ i ].sub )
				};
				// The stored subcategory is compared against the tidied title, not the raw sub
				// name.
				if( viewModel.SubCategoryFilterText == itemContent[ i + 1 ].Title )
					pickerSelectedindex = i + 1;
			}
			picker = ePicker.Category;

			MessagingCenter.Subscribe<ListPickerPage, int>( this, "OnListPickerCompleted", OnListPickerCompleted );

			await Navigation.PushAsync( new ListPickerPage( AppConstants.StrChooseCategory, itemContent, pickerSelectedindex ) );
		}

		/// <summary>
		/// Ignores a result of -1 or the already preselected id, so cancelling or picking the same
		/// entry causes no reload.
		/// </summary>
		public async void OnListPickerCompleted( ListPickerPage obj, int idSelected )
		{
			if( picker == ePicker.Location )
			{
				MessagingCenter.Unsubscribe<ListPickerPage, int>( this, "OnListPickerCompleted" );

				if( pickerSelectedindex != idSelected && idSelected != -1 )
				{
					if( idSelected == 0 )
					{
						if( Device.OS == TargetPlatform.iOS )
						{
							// On iOS the app first runs its access handling through
							// AppLocationDeniedAccess; only a true answer starts the fetch, with a
							// timeout of 15000 against 60000 on Android. A status of -1 shows an
							// alert, 0 offers the settings prompt, and every outcome still
							// reloads.
							AppLocationDeniedAccess( async ( requestLocation ) => {
							if( requestLocation )
							{
								viewModel.State = AffiliatesListViewModel.eState.Loading;
								int lastStatus = await viewModel.GetPosition( 15000 );
								if( lastStatus == -1 )
									await DisplayAlert( AppConstants.StrLocationServicesHeading, AppConstants.StrLocationUnableToGet, AppConstants.StrOK );
								else if( lastStatus == 0 )
									PromptLocationSettings();
								viewModel.LoadData( true );
							}							} );
						}
						else
						{
							viewModel.State = AffiliatesListViewModel.eState.Loading;
							int lastStatus = await viewModel.GetPosition( 60000 );
							if( lastStatus == -1 )
								await DisplayAlert( AppConstants.StrLocationServicesHeading, AppConstants.StrLocationUnableToGet, AppConstants.StrOK );
							else if( lastStatus == 0 )
								PromptLocationSettings();
							viewModel.LoadData( true );
						}
					}
					else
					{
						// Stores the chosen division's name and coordinates in the database before
						// reloading.
						AffiliateDivision division = divisionList[ idSelected - 1 ];
						ShopAndSaveDatabase.Instance().UpdateDivision( division.Name, division.Lat, division.Lng );
						viewModel.LoadData( true );
					}
				}
			}
			else if( picker == ePicker.Category )
			{
				MessagingCenter.Unsubscribe<ListPickerPage, int>( this, "OnListPickerCompleted" );

				if( pickerSelectedindex != idSelected && idSelected != -1 )
				{
					if( idSelected == 0 )
					{
						viewModel.CategoryFilterText = null;
						viewModel.SubCategoryFilterText = null;
					}
					else
					{
						// Both the parent category and the sub name are kept, so SaveFilter can
						// persist the pair before the reload reads it.
						viewModel.CategoryFilterText = categoryList[ idSelected - 1 ].category;
						viewModel.SubCategoryFilterText = categoryList[ idSelected - 1 ].sub;
					}
					viewModel.SaveFilter();
					viewModel.LoadData( true );
				}
			}
			picker = ePicker.None;
		}

		DataTemplate ListDataTemplateAndroid()
		{
			// Each cell is 2:1, as high as half the screen width; for example, a 360 wide screen
			// gives a 180 high image. Cells are centered with (parent.Width - screen width) / 2.
			return new DataTemplate( () =>
			{
				IDisplay display = DependencyService.Get<IDisplay>();

				var imageMain = new Image()
				{
					Aspect = Aspect.AspectFill,
					WidthRequest = display.ScreenWidth(),
					HeightRequest = display.ScreenWidth() * 0.5f	// as ratio of screen width
				};
				imageMain.SetBinding( Image.SourceProperty, "Logo" );

				var imageSingle = new Image()
				{
					Aspect = Aspect.AspectFill,
					WidthRequest = display.ScreenWidth(),
					HeightRequest = display.ScreenWidth() * 0.5f,	// as ratio of screen width
					Source = "groupon_placeholder"
				};

				var savingsBox = new SavingsBox()
				{
					Color = AppConstants.BlueColorTransparent,
					WidthRequest = 160,
					HeightRequest = 60,
					Text = AppConstants.StrAffiliateSavingsBoxText
				};
				savingsBox.SetBinding( SavingsBox.SavingsProperty, "Savings" );

				var labelTitle = new Label()
				{
					FontSize = AppConstants.TextMedium,
					TextColor = AppConstants.BlueColor,
					LineBreakMode = LineBreakMode.TailTruncation,
				};
				labelTitle.SetBinding( Label.TextProperty, "Title" );

				var labelDesc = new Label()
				{
					FontSize = AppConstants.TextSmall,
					TextColor = AppConstants.DarkGrayColor,
					LineBreakMode = LineBreakMode.TailTruncation,
				};
				labelDesc.SetBinding( Label.TextProperty, "FinePrint1" );

				RelativeLayout layoutImage = new RelativeLayout();
				// The placeholder is added before the main image, so the main image draws over it
				// once it loads.
				layoutImage.Children.Add( imageSingle,
					Constraint.RelativeToParent( ( parent ) => { return ( parent.Width - display.ScreenWidth() ) / 2; } ),
					Constraint.Constant( 0 ) );
				layoutImage.Children.Add( imageMain,
					Constraint.RelativeToParent( ( parent ) => { return ( parent.Width - display.ScreenWidth() ) / 2; } ),
					Constraint.Constant( 0 ) );
				// Pins the 60 high savings box to the bottom-left corner of the image: y = image
				// height - 60.
				layoutImage.Children.Add( savingsBox,
					Constraint.Constant( 0 ),
					Constraint.RelativeToView( imageMain, ( parent, view ) => { return view.Height - 60; } ) );

				StackLayout layoutText = new StackLayout()
				{
					Padding = new Thickness( 10, 0, 10, 20 ),
					Spacing = 0,
					VerticalOptions = LayoutOptions.Start,
					Children =
					{
						labelTitle,
						labelDesc
					}
				};

				ViewCell viewCell = new ViewCell();
				viewCell.View = new StackLayout
				{
					Spacing = 0,
					Padding = new Thickness( 0, 0, 0, 5 ),
					Orientation = StackOrientation.Vertical,
					Children =
					{
						layoutImage, layoutText
					}
				};
				return viewCell;
			} );
		}

		DataTemplate ListDataTemplateIOS()
		{
			return new DataTemplate( () =>
			{
				IDisplay display = DependencyService.Get<IDisplay>();

				var imageMain = new FastImage()
				{
					Aspect = Aspect.AspectFill,
					WidthRequest = display.ScreenWidth(),
					HeightRequest = display.ScreenWidth() * 0.5f	// as ratio of screen width
				};
				imageMain.SetBinding( FastImage.ImageUrlProperty, "ImageUrl" );

				// The iOS savings box is 140 wide, against 160 on Android.
				var savingsBox = new SavingsBox()
				{
					Color = AppConstants.BlueColorTransparent,
					WidthRequest = 140,
					HeightRequest = 60,
					Text = AppConstants.StrAffiliateSavingsBoxText
				};
				savingsBox.SetBinding( SavingsBox.SavingsProperty, "Savings" );

				var labelTitle = new Label()
				{
					FontSize = AppConstants.TextMedium,
					TextColor = AppConstants.BlueColor,
					LineBreakMode = LineBreakMode.TailTruncation,
				};
				labelTitle.SetBinding( Label.TextProperty, "Title" );

				var labelDesc = new Label()
				{
					FontSize = AppConstants.TextSmall,
					TextColor = AppConstants.DarkGrayColor,
					LineBreakMode = LineBreakMode.TailTruncation,
				};
				labelDesc.SetBinding( Label.TextProperty, "FinePrint1" );

				RelativeLayout layoutImage = new RelativeLayout();
				layoutImage.Children.Add( imageMain,
					Constraint.RelativeToParent( ( parent ) => { return ( parent.Width - display.ScreenWidth() ) / 2; } ),
					Constraint.Constant( 0 ) );
				layoutImage.Children.Add( savingsBox,
					Constraint.Constant( 0 ),
					Constraint.RelativeToView( imageMain, ( parent, view ) => { return view.Height - 60; } ) );

				Separator hLine = new Separator()
				{
					Thickness = 0.5,
					StrokeType = StrokeType.Solid,
					Color = Color.Silver,
				};

				// A 0.5 high silver line across the full cell width at the top of the image area.
				layoutImage.Children.Add( hLine,
										 Constraint.Constant( 0 ),
										 Constraint.Constant( 0 ),
										 Constraint.RelativeToParent( ( parent ) => parent.Width ),
										 Constraint.Constant( 0.5 ) );


				StackLayout layoutText = new StackLayout()
				{
					Padding = new Thickness( 10, 0, 10, 20 ),
					Spacing = 0,
					VerticalOptions = LayoutOptions.Start,
					Children =
					{
						labelTitle,
						labelDesc
					}
				};

				ViewCell viewCell = new ViewCell();
				viewCell.View = new StackLayout
				{
					Spacing = 0,
					Padding = new Thickness( 0, 0, 0, 5 ),
					Orientation = StackOrientation.Vertical,
					Children =
					{
						layoutImage, layoutText
					}
				};
				return viewCell;
			} );
		}

		public void OnLoadMoreButtonClicked( object sender, EventArgs args )
		{
			viewModel.LoadData( false );
		}

		public void ShowFooter()
		{
			if( list.Footer == null )
			{
				// The footer and its button are created only on the first call; later calls just
				// unhide it and restore its 50 height.
				var buttonLoadMore = new ButtonFont()
				{
					Text = "Load More",
					BackgroundColor = AppConstants.BlueColor,
					TextColor = Color.White
				};
				buttonLoadMore.Clicked += OnLoadMoreButtonClicked;

				list.Footer = new StackLayout()
				{
					Padding = new Thickness( 25, 5, 25, 5 ),
					Children =
					{
						buttonLoadMore
					}
				};
				( list.Footer as StackLayout ).HeightRequest = 50;
			}
			else
			{
				( list.Footer as StackLayout ).IsVisible = true;
				( list.Footer as StackLayout ).HeightRequest = 50;
			}
		}
		/// <summary>
		/// Sets the height to 0 as well as hiding the footer, so it takes no space in the list.
		/// </summary>
		public void HideFooter()
		{
			if( list.Footer != null )
			{
				( list.Footer as StackLayout ).IsVisible = false;
				( list.Footer as StackLayout ).HeightRequest = 0;
			}
		}

		// called interally when constructed to build a sorted list of categories from database
		void MakeCategoryList()
		{
			// Flattens every database category into one entry per subcategory; a category with no
			// subcategories adds nothing, and equal sub names from different categories are all
			// kept.
			List<AffiliateCategory> categoryListDb = ShopAndSaveDatabase.Instance().GetAffiliateCategories();
			categoryList = new List<AffiliateCategoryUI>();
			foreach( AffiliateCategory categoryDb in categoryListDb )
			{
				string[] categories = categoryDb.GetListOfSubCategories();
				foreach( string subCategory in categories )
				{
					// After this loop the list is sorted by sub name only; OrderBy is stable, so
					// equal names stay in database order.
					categoryList.Add( new AffiliateCategoryUI() { category = categoryDb.CategoryName, sub = subCategory } );
				}
			}
			// sort the subcategories
			categoryList = categoryList.OrderBy( x => x.sub ).ToList();
		}

		/// <summary>
		/// Pairs a subcategory name with the name of the category it came from.
		/// </summary>
		private class AffiliateCategoryUI
		{
			public AffiliateCategoryUI()
			{
			}

			public string category { get; set; }
			public string sub { get; set; }
		}

		// Identify what the Picker is being used for

		enum ePicker
		{
			None = 0,
			Location,
			Category,
		}

		/// <summary>
		/// Blocked while ignoreTaps is set, like the filter taps; a non-null offer opens its
		/// AffiliateOfferPage.
		/// </summary>
		public async void OnItemSelected( AffiliateOffer item )
		{
			if( ignoreTaps )
				return;

			ignoreTaps = true;

			if( item != null )
			{
				await Navigation.PushAsync( new AffiliateOfferPage( item ) );
			}
		}

		/// <summary>
		/// Does something only on Android: it asks whether to open the location settings and, if
		/// the user agrees, calls EnableLocationServices through the platform ILocation service.
		/// </summary>
		public async void PromptLocationSettings()
		{
			if( Device.OS == TargetPlatform.Android )
			{
				bool result = await DisplayAlert( AppConstants.StrLocationServicesHeading,
												 AppConstants.StrLocationServicesBody,
												 AppConstants.StrSettings,
												 AppConstants.StrCancel );
				if( result )
				{
					ILocation gps = DependencyService.Get<ILocation>();
					gps.EnableLocationServices();
				}
			}
		}
	}
}
