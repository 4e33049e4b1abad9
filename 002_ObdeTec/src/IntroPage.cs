/*
 * Builds the first-run carousel of tutorial slides, each with a dot indicator. IntroPage picks the
 * slide set by platform, seven on Android and four elsewhere, and fills placeholders from the
 * stored rules and settings. Every slide but the last is a PageIntroContent; the last is a
 * PageIntroContentEnd with the button that leaves the carousel. PageIntroContent builds its view
 * each time it appears and discards it when it disappears, while PageIntroContentEnd builds once
 * in its constructor.
 */
using System;
using Xamarin.Forms;
using ObdeTec.ShopAndSave;

namespace ObdeTec
{
	public class IntroPage : CarouselPage
	{
		/// <summary>
		/// finish is passed through to the last slide; left false, that slide's button pops this
		/// page instead of switching to the main page.
		/// </summary>
		public IntroPage (bool finish = false)
		{
			Title = AppConstants.StrObdeTec;

			var rules = ObdeTecDatabase.Instance ().GetRules ();

			if (Device.OS == TargetPlatform.Android) {
				ShopAndSave.Settings settings = ShopAndSaveDatabase.Instance ().GetSettings ();
				var strIntroPage6 = string.Format (AppConstants.StrIntro6, settings.AffiliateOffersPercentage);

				// Each slide gets its own index and the total, 7, so its dots mark its position.
				// The third slide formats the lock-screen credit from the rules. Font size is 22
				// here and 20 in the shorter set.
				Children.Add (new PageIntroContent (0, 7, AppConstants.StrIntro1, "tut1.png", 22));
				Children.Add (new PageIntroContent (1, 7, AppConstants.StrIntro2, "tut2.png", 22));
				Children.Add (new PageIntroContent (2, 7, string.Format (AppConstants.StrIntro3, Utils.GetStringFromAmountNoZero(rules.LockScreenCredit)), "tut3.png", 22));
				Children.Add (new PageIntroContent (3, 7, AppConstants.StrIntro4, "tut4.png", 22));
				Children.Add (new PageIntroContent (4, 7, AppConstants.StrIntro5, "tut5.png", 22));
				Children.Add (new PageIntroContent (5, 7, strIntroPage6, "tut6.png", 22));
				Children.Add (new PageIntroContentEnd (AppConstants.StrIntro7, "tut7.png", finish, 22));
			} else {
				ShopAndSave.Settings settings = ShopAndSaveDatabase.Instance ().GetSettings ();
				var strIntroPage6 = string.Format (AppConstants.StrIntro6, settings.AffiliateOffersPercentage);

				// The shorter set skips the third to fifth slides, so the affiliate slide is index
				// 2 of 4.
				Children.Add (new PageIntroContent (0, 4, AppConstants.StrIntro1, "tut1.png", 20));
				Children.Add (new PageIntroContent (1, 4, AppConstants.StrIntro2, "tut2.png", 20));
				Children.Add (new PageIntroContent (2, 4, strIntroPage6, "tut6.png", 20));
				Children.Add (new PageIntroContentEnd (AppConstants.StrIntro7, "tut7.png", finish, 20));
			}
		}

		/// <summary>
		/// Returns one 10x10 image per page, lit only at pageIndex: for pageIndex 2 of 4 that is
		/// off, off, on, off, and an index outside 0..numberPages-1 lights none.
		/// </summary>
		public static Image[] CreateDots(int pageIndex, int numberPages)
		{
			Image [] dots = new Image[numberPages];
			for(int i=0; i<numberPages; i++) {
				dots [i] = new Image () {	
					WidthRequest = 10,
					HeightRequest = 10,
					Source = i == pageIndex ? "doton.png" : "dotoff.png"
				};
			}
			return dots;
		}
	}

	public class PageIntroContent : ContentPage
	{
		private string labelText;
		private string imageName;
		private int fontSize;
		private int pageIndex;
		private int numberPages;
		protected Image introImage;
		
		public PageIntroContent (int pageIndex, int numberPages, string labelText, string imageName, int fontSize)
		{
			this.pageIndex = pageIndex;
			this.numberPages = numberPages;
			this.labelText = labelText;
			this.imageName = imageName;
			this.fontSize = fontSize;
		}
		/// <summary>
		/// The view is rebuilt on every appearance because OnDisappearing drops it, so a slide
		/// swiped away gives up its image and layout until it appears again.
		/// </summary>
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			
			StackLayout layout = new StackLayout {
				Padding = 5,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			
			var label = new Label() {
				Text = this.labelText,
				FontSize = this.fontSize,
				TextColor = Color.White,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
			};
			layout.Children.Add (label);

			Grid dots = new Grid {
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = 0,
			};
			// There are nine columns: a star column on each side with seven Auto columns between.
			// Dots placed from column 1 therefore sit centered, Auto columns without a dot take no
			// width, and there is room for up to seven dots, matching the longest slide set.
			dots.RowDefinitions.Add(new RowDefinition{Height=GridLength.Auto});
			dots.ColumnDefinitions.Add (new ColumnDefinition (){Width = new GridLength (1, GridUnitType.Star)});
			dots.ColumnDefinitions.Add (new ColumnDefinition (){Width = GridLength.Auto});
			dots.ColumnDefinitions.Add (new ColumnDefinition (){Width = GridLength.Auto});
			dots.ColumnDefinitions.Add (new ColumnDefinition (){Width = GridLength.Auto});
			dots.ColumnDefinitions.Add (new ColumnDefinition (){Width = GridLength.Auto});
			dots.ColumnDefinitions.Add (new ColumnDefinition (){Width = GridLength.Auto});
			dots.ColumnDefinitions.Add (new ColumnDefinition (){Width = GridLength.Auto});
			dots.ColumnDefinitions.Add (new ColumnDefinition (){Width = GridLength.Auto});
			dots.ColumnDefinitions.Add (new ColumnDefinition (){Width = new GridLength (1, GridUnitType.Star)});

			Image[] dotsImages = IntroPage.CreateDots (pageIndex, numberPages);
			for(int i=0; i<numberPages; i++) {
				dots.Children.Add (dotsImages [i], i + 1, 0);
			}

			introImage = new Image() {
				Source=this.imageName,
				Aspect=Aspect.AspectFit,
				VerticalOptions=LayoutOptions.FillAndExpand,
				HorizontalOptions=LayoutOptions.FillAndExpand
			};

			// Children stack in the order added: the background image filling the page, the text
			// stack across the top, then the dots.
			RelativeLayout relativeLayout = new RelativeLayout ();
			relativeLayout.Children.Add (introImage,
				Constraint.Constant(0),
				Constraint.Constant(0),
				Constraint.RelativeToParent((parent) => parent.Width),
				Constraint.RelativeToParent((parent) => parent.Height)
			);
			relativeLayout.Children.Add (layout,
				Constraint.Constant(0),
				Constraint.Constant(0),
				Constraint.RelativeToParent((parent) => parent.Width)
			);
			// These re-measure the dots grid at the layout's current size whenever a constraint is
			// evaluated, so the placement follows the grid's requested size.
			Func<RelativeLayout, double> CenteredDotsHeight = 
				(parent) => dots.Measure (
					relativeLayout.Width,
					relativeLayout.Height).
				Request.Height;
			Func<RelativeLayout, double> CenteredDotsWidth = 
				(parent) => dots.Measure (
					relativeLayout.Width,
					relativeLayout.Height).
				Request.Width;
			int offset = 0;
			if(Device.OS == TargetPlatform.iOS) {
				offset = 5;
			}
			// X centers the grid: a 320-wide parent and a 50-wide grid give (320-50)/2 = 135, or
			// 140 on iOS with the offset. Y puts the grid's bottom 5 units above the parent's,
			// e.g. 568-10-5 = 553.
			relativeLayout.Children.Add (dots,
				Constraint.RelativeToParent((parent) => {
					return (parent.Width - CenteredDotsWidth(parent)) / 2 + offset;
				}),
				Constraint.RelativeToParent((parent) => {
					return (parent.Height - CenteredDotsHeight(parent)) - 5;
				})
			);
			Content = relativeLayout;
		}

		/// <summary>
		/// Clears the image source and the content, then forces a garbage collection; OnAppearing
		/// must run again before this page shows anything.
		/// </summary>
		protected override void OnDisappearing()
		{
			introImage.Source = null;
			Content = null;
			GC.Collect ();
			base.OnDisappearing ();
		}
	}

	public class PageIntroContentEnd : ContentPage
	{
		private bool finishOnDone;
		protected Image introImage;

		/// <summary>
		/// Uses the same layering as PageIntroContent, with no dots and a 280-wide start button in
		/// their place, and the view is built once here rather than on each appearance.
		/// </summary>
		public PageIntroContentEnd (string labelText, string imageName, bool finish, int fontSize)
		{
			finishOnDone = finish;

			StackLayout layout = new StackLayout {
				Padding = 5,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			
			var label = new Label() {
				Text = labelText,
				FontSize = fontSize,
				TextColor = Color.White,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
			};
			layout.Children.Add (label);
			
			introImage = new Image() {
				Source=imageName,
				Aspect=Aspect.AspectFit,
				VerticalOptions=LayoutOptions.FillAndExpand,
				HorizontalOptions=LayoutOptions.FillAndExpand
			};
			ButtonFont doneButton = new ButtonFont(){ BackgroundColor = AppConstants.BlueColor, TextColor = Color.White, Text = AppConstants.StrGetStarted, WidthRequest = 280};
			doneButton.Clicked += OnDone;

			RelativeLayout relativeLayout = new RelativeLayout ();
			relativeLayout.Children.Add (introImage,
				Constraint.Constant(0),
				Constraint.Constant(0),
				Constraint.RelativeToParent((parent) => parent.Width),
				Constraint.RelativeToParent((parent) => parent.Height)
			);
			relativeLayout.Children.Add (layout,
				Constraint.Constant(0),
				Constraint.Constant(0),
				Constraint.RelativeToParent((parent) => parent.Width)
			);
			Func<RelativeLayout, double> CenteredButtonHeight = 
				(parent) => doneButton.Measure (
					relativeLayout.Width,
					relativeLayout.Height).
				Request.Height;
			Func<RelativeLayout, double> CenteredButtonWidth = 
				(parent) => doneButton.Measure (
					relativeLayout.Width,
					relativeLayout.Height).
				Request.Width;

			// The button is centered horizontally with its bottom 5 units above the page bottom,
			// measured the same way as the dots.
			relativeLayout.Children.Add (doneButton,
				Constraint.RelativeToParent((parent) => {
					return (parent.Width - CenteredButtonWidth(parent)) / 2;
				}),
				Constraint.RelativeToParent((parent) => {
					return (parent.Height - CenteredButtonHeight(parent)) - 5;
				})
			);
			Content = relativeLayout;
		}
		
		/// <summary>
		/// With finishOnDone set, SetMainPage replaces the app's root; otherwise the carousel is
		/// popped, which needs it to have been pushed onto a navigation stack.
		/// </summary>
		public async void OnDone(object sender, EventArgs args)
		{
			if (finishOnDone) {
				App.Application.SetMainPage ();
			} else {
				await Navigation.PopAsync();
			}
		}
	}
}
