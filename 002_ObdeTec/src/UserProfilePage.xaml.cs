/*
 * Collects a user's date of birth, gender, zip code, marital status, income band and children
 * answer, checks them, and sends them to a remote service before storing part of them locally. The
 * constructor fills the two pickers from ordered option dictionaries and wires handlers that hide
 * each field's missing marker once it is answered and that filter zip code typing, while the setup
 * methods make the tappable views behave as single-choice radios. A submit tap runs Validate,
 * which flags every failing field, shows one alert and scrolls toward the topmost flagged label.
 * Only when validation passes does OnSubmitClicked build the customer details, save them online
 * and, on success, update the local profile and app data and replace the main page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using ObdeTec.Data;

namespace ObdeTec
{
	public partial class UserProfilePage : ContentPage
	{
		/// <summary>
		/// Set at the start of a submit and cleared at its end and when the page appears or
		/// disappears, so a second tap during the awaited validation or save returns at once.
		/// </summary>
		private bool ignoreTaps = false;
		private bool resubmit;

		Dictionary<string, int> genderOption = new Dictionary<string, int>
		{
			{ AppConstants.StrPreferNotToSay, 0 },
			{ AppConstants.StrMale, 1 },
			{ AppConstants.StrFemale, 2 }
		};

		/// <summary>
		/// Picker rows are added in the order this dictionary enumerates its keys, and submit maps
		/// SelectedIndex back through ElementAt, so row position is what links a choice to its
		/// code; row 0 is the blank entry that Validate rejects. Example: row 2 gives
		/// ElementAt(2).Value, which is 2.
		/// </summary>
		Dictionary<string, int> maritalStatusOption = new Dictionary<string, int>
		{
			{ " ", -1 },
			{ AppConstants.StrSingle, 1 },
			{ AppConstants.StrMarried, 2 },
			{ AppConstants.StrWidowed, 3 },
			{ AppConstants.StrDivorced, 4 },
			{ AppConstants.StrSeperated, 5 },
			{ AppConstants.StrPreferNotToSay, 0 }
		};

		/// <summary>
		/// Same row-to-code scheme as marital status: row 1 yields 1, and the last row, prefer not
		/// to say, yields 0.
		/// </summary>
		Dictionary<string, int> incomeOption = new Dictionary<string, int>
		{
			{ " ", -1 },
			{ AppConstants.StrLess25, 1 },
			{ AppConstants.Str25_35, 2 },
			{ AppConstants.Str35_50, 3 },
			{ AppConstants.Str50_75, 4 },
			{ AppConstants.Str75_100, 5 },
			{ AppConstants.Str100_150, 6 },
			{ AppConstants.Str150more, 7 },
			{ AppConstants.StrPreferNotToSay, 0 }
		};

		Dictionary<string, int> childrenOption = new Dictionary<string, int>
		{
			{ AppConstants.StrPreferNotToSay, 0 },
			{ AppConstants.StrYes, 1 },
			{ AppConstants.StrNo, 2 }
		};

		public UserProfilePage (bool resubmit)
		{
			InitializeComponent ();
			// Bindings on the page resolve against its own properties, such as IsConnecting.
			this.BindingContext = this;

			this.resubmit = resubmit;

			Title = AppConstants.StrUserProfile;

			var appData = ObdeTecDatabase.Instance ().GetAppData ();
			if (appData.ProfileCompletionReminderStage == App.ProfileCompletionReminderExistingUser)
				introLabel.Text = AppConstants.StrUserProfileIntroExisting;
			else
				introLabel.Text = AppConstants.StrUserProfileIntroNew;

			// Today in UTC is the latest date offered, so a future birth date cannot be picked.
			dob.MaximumDate = DateTime.UtcNow.Date;
			dob.DateSelected += async (sender, e) =>
			{
				dobMissing.IsVisible = false;

				// Here an age under 13 only warns; Validate is what blocks the submit.
				int age = Utils.CalculateAge(dob.Date);
				if (age < 13)
				{
					await DisplayAlert(string.Empty, AppConstants.StrUnderAge, AppConstants.StrOK);
				}
			};


			// Gender
			SetupGenderRadios();

			// Zipcode
			zipcode.TextChanged += (sender, e) =>
			{
				if (zipcode.Text != null && zipcode.Text.Trim().Length > 0)
					zipcodeMissing.IsVisible = false;
			};

			// Marital Status
			foreach (var marital in maritalStatusOption.Keys)
			{
				maritalStatus.Items.Add(marital);
			}

			maritalStatus.SelectedIndexChanged += (sender, e) =>
			{
				missingMaritalStatus.IsVisible = false;
			};

			// Income
			foreach (var inc in incomeOption.Keys)
			{
				income.Items.Add(inc);
			}

			income.SelectedIndexChanged += (sender, e) =>
			{
				incomeMissing.IsVisible = false;
			};

			// Children
			SetupChildrenRadios();

			// Reverts to the previous text when the trimmed length goes past 5 or the character at
			// the last trimmed position is not a digit. Example: typing "a" after "1234" gives
			// "1234a", whose last character fails, so the text goes back to "1234".
			zipcode.TextChanged += (sender, e) => 
			{
				if (e.NewTextValue != null)
				{
					var nLength = e.NewTextValue.Trim().Length;
					if (nLength > 5)
					{
						zipcode.Text = e.OldTextValue;
					}

					if (nLength > 0)
					{
						char c = e.NewTextValue[nLength - 1];
						if (c < '0' || c > '9')
						{
							zipcode.Text = e.OldTextValue;
						}
					}
				}
			};

			// Warns on leaving the field whenever the text is null or its trimmed length is not
			// exactly 5.
			zipcode.Unfocused += async (sender, e) => 
			{
				if (zipcode.Text != null)
				{
					var nLength = zipcode.Text.Trim().Length;
					if (nLength != 5)
					{
						await DisplayAlert(string.Empty, AppConstants.StrCheckZipCode, AppConstants.StrOK);
					}
				}
				else
				{
					await DisplayAlert(string.Empty, AppConstants.StrCheckZipCode, AppConstants.StrOK);
				}
			};
		}

		protected override void OnAppearing ()
		{
			base.OnAppearing ();

			ignoreTaps = false;
		}

		protected override void OnDisappearing ()
		{
			base.OnDisappearing ();

			ignoreTaps = false;
		}

		public async void OnSubmitClicked(object sender, EventArgs args)
		{
			if (ignoreTaps)
				return;
			ignoreTaps = true;

			if (await Validate ())
			{
				// Save local
				Profile profile = ObdeTecDatabase.Instance ().GetProfile ();

				// Falls back to prefer-not-to-say when no radio is selected; Validate has already
				// required one of the three.
				string genderStr = AppConstants.StrPreferNotToSay;
				if (genderMaleRadio.Selected)
					genderStr = AppConstants.StrMale;
				else if (genderFemaleRadio.Selected)
					genderStr = AppConstants.StrFemale;

				int children = 0;
				if (childrenYesRadio.Selected)
					children = 1;
				else if (childrenNoRadio.Selected)
					children = 2;

				// Submit
				var details = new BririNix.CustomerDetails();
				// Quoted slashes keep the separator literal whatever the culture, so 5 March 1990
				// becomes "05/03/1990".
				details.DateOfBirth = dob.Date.ToString("dd'/'MM'/'yyyy");
				details.Gender = genderOption[genderStr];
				details.ZipCode = zipcode.Text.Trim();
                // Validate has ensured both indexes are above 0, so ElementAt lands on a real
                // option.
                details.Status = maritalStatusOption.ElementAt(maritalStatus.SelectedIndex).Value;
                details.Income = incomeOption.ElementAt(income.SelectedIndex).Value;
				details.Children = children;
				details.AppVersion = App.AppVersion + " " + App.AppBuildVersion;

				var settings = ShopAndSaveDatabase.Instance ().GetSettings ();
				string username;
				string password;
				MessageController.Instance ().GetUserNamePassword (out username, out password);

				// The button stays disabled and IsConnecting stays true for the whole awaited
				// save.
				IsConnecting = true;
				submitButton.IsEnabled = false;
				bool savedOnline =  await details.Save (settings.UserId, username, password);
				submitButton.IsEnabled = true;
				IsConnecting = false;

				// Save local
				if (!savedOnline)
				{
					// On failure nothing local is changed, so the user can submit again.
					await DisplayAlert (AppConstants.StrProfileSaveErrorTitle, AppConstants.StrProfileSaveErrorBody, AppConstants.StrOK);
				}
				else
				{
					profile.Gender = genderOption[genderStr];
					// The birth date is stored locally as a UTC Windows file time.
					profile.DOB = dob.Date.ToFileTimeUtc ();

					ObdeTecDatabase.Instance ().SaveProfile (profile, true);

					var appdata = ObdeTecDatabase.Instance().GetAppData();
					// Both reminder fields are set to -1 once the profile has been saved.
					appdata.ProfileCompletionReminderStage = -1;
					appdata.ProfileCompletionReminderDate = -1;
					ObdeTecDatabase.Instance().SaveAppData(appdata);

					if (Device.OS == TargetPlatform.Android)
					{
						if (resubmit && ObdeTecDatabase.Instance().GetAppData().LockScreenOn)
						{
							App.EnableLockScreen (true);
						}
						else
						{
							App.EnableLockScreen (true);
						}

                       // The callback is optional, so it is invoked only when assigned.
                       if(App.ClearAllNotifcations != null)
                       {
                            App.ClearAllNotifcations.Invoke();
                       }
					}

					App.Application.SetMainPage ();
				}
			}

			// Reached on every path, including failed validation or save, so the next tap is
			// accepted.
			ignoreTaps = false;
		}

		/// <summary>
		/// Each tap selects its own view, clears the other two and hides the missing marker.
		/// </summary>
		void SetupGenderRadios()
		{
			genderMaleRadio.GestureRecognizers.Add (new TapGestureRecognizer
			{
				Command = new Command (o =>
				{
					genderNotSayRadio.Selected = false;
					genderMaleRadio.Selected = true;
					genderFemaleRadio.Selected = false;
					genderMissing.IsVisible = false;
				})
			} );

			genderFemaleRadio.GestureRecognizers.Add (new TapGestureRecognizer
			{
				Command = new Command (o =>
				{
					genderNotSayRadio.Selected = false;
					genderMaleRadio.Selected = false;
					genderFemaleRadio.Selected = true;
					genderMissing.IsVisible = false;
				})
			} );

			genderNotSayRadio.GestureRecognizers.Add (new TapGestureRecognizer
			{
				Command = new Command (o =>
				{
					genderNotSayRadio.Selected = true;
					genderMaleRadio.Selected = false;
					genderFemaleRadio.Selected = false;
					genderMissing.IsVisible = false;
				})
			} );
		}

		void SetupChildrenRadios()
		{
			childrenYesRadio.GestureRecognizers.Add (new TapGestureRecognizer
				{
					Command = new Command (o =>
						{
							childrenYesRadio.Selected = true;
							childrenNoRadio.Selected = false;
							childrenNotSayRadio.Selected = false;
							childrenMissing.IsVisible = false;
						})
				} );

			childrenNoRadio.GestureRecognizers.Add (new TapGestureRecognizer
				{
					Command = new Command (o =>
						{
							childrenYesRadio.Selected = false;
							childrenNoRadio.Selected = true;
							childrenNotSayRadio.Selected = false;
							childrenMissing.IsVisible = false;
						})
				} );

			childrenNotSayRadio.GestureRecognizers.Add (new TapGestureRecognizer
				{
					Command = new Command (o =>
						{
							childrenYesRadio.Selected = false;
							childrenNoRadio.Selected = false;
							childrenNotSayRadio.Selected = true;
							childrenMissing.IsVisible = false;
						})
				} );
		}

		/// <summary>
		/// Keeps the smaller of the current target and the label's Y. Example: 99999 against a
		/// label at 420 gives 420; a later label at 700 leaves 420.
		/// </summary>
		private double ScrollTo(double y, View label)
		{
			if (label.Y < y)
			{
				y = label.Y;
			}
			return y;
		}

		/// <summary>
		/// Checks the untrimmed text, so any space fails, while an empty string passes.
		/// </summary>
		private bool IsDigitsOnly(string str)
		{
			foreach (char c in str)
			{
				if (c < '0' || c > '9')
					return false;
			}
			return true;
		}

		/// <summary>
		/// Checks fields in page order; the date error replaces the generic message, and the zip
		/// code message is used only when no other field failed.
		/// </summary>
		private async Task<bool> Validate()
		{
			dobMissing.IsVisible = false;
			genderMissing.IsVisible = false;
			zipcodeMissing.IsVisible = false;
			missingMaritalStatus.IsVisible = false;
			incomeMissing.IsVisible = false;
			genderMissing.IsVisible = false;

			// Stays at 99999 unless a field fails; a date error sets it to 0 directly.
			double scrollTo = 99999;
			var error = false;
			string message = AppConstants.StrNotValidAnswers;

			// DOB
			int age = Utils.CalculateAge(dob.Date);
			// A date equal to today is rejected as well as any age under 13.
			if (dob.Date == DateTime.UtcNow.Date || age < 13)
			{
				scrollTo = 0;
				error = true;
				dobMissing.IsVisible = true;
				message = AppConstants.StrUnderAge;
			}

			// Gender
			if (!genderMaleRadio.Selected && !genderFemaleRadio.Selected && !genderNotSayRadio.Selected)
			{
				scrollTo = ScrollTo(scrollTo, genderLabel);
				genderMissing.IsVisible = true;
				error = true;
			}

			// Marital Status
			if (maritalStatus.SelectedIndex <= 0)
			{
				scrollTo = ScrollTo(scrollTo, maritalLabel);
				missingMaritalStatus.IsVisible = true;
				error = true;
			}

			// Income
			if (income.SelectedIndex <= 0)
			{
				scrollTo = ScrollTo(scrollTo, incomeLabel);
				incomeMissing.IsVisible = true;
				error = true;
			}

			// Children
			if (!childrenYesRadio.Selected && !childrenNoRadio.Selected && !childrenNotSayRadio.Selected)
			{
				scrollTo = ScrollTo(scrollTo, childrenLabel);
				childrenMissing.IsVisible = true;
				error = true;
			}

			// Zipcode
			if (zipcode.Text == null || zipcode.Text.Trim().Length != 5 || !IsDigitsOnly(zipcode.Text))
			{
				scrollTo = ScrollTo(scrollTo, zipcodeLabel);
				zipcodeMissing.IsVisible = true;
				if (!error)
				{
					error = true;
					message = AppConstants.StrCheckZipCode;
				}
			}

			if (error)
			{
				await DisplayAlert (String.Empty, message, AppConstants.StrOK);

				// On iOS no scroll is attempted when the target lies past root.Height minus the
				// page height; validation fails either way.
				if (Device.OS == TargetPlatform.iOS && scrollTo > (root.Height - Height))
				{
					return false;
				}
				else
				{
					await scrollView.ScrollToAsync(0, scrollTo, true);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Raises a property change on each set so bound views follow the connection state.
		/// </summary>
		public bool IsConnecting
		{
			get
			{
				return _isConnecting;
			}

			set
			{
				_isConnecting = value;
				OnPropertyChanged ("IsConnecting");
			}
		}
		bool _isConnecting;
	}
}
