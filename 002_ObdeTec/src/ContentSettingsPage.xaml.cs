/*
 * Lets the user choose which content categories appear on the lock screen, with one checkbox per
 * flag of the stored LockScreenContent mask. The constructor copies the saved flags into the
 * checkboxes. Each checkbox handler then reloads the settings, sets or clears its own flag and
 * saves the record. CanBeSwitchedOff refuses to clear the last remaining category, so at least one
 * flag stays set.
 */
using ObdeTec.Data;
using System;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace ObdeTec
{
    public partial class ContentSettingsPage : ContentPage
    {
        public ContentSettingsPage ()
		{
			InitializeComponent ();
            AppData appData = ObdeTecDatabase.Instance().GetAppData();
            // Each box is checked when its bit is present in the mask; for example, a mask of
            // Sports|Finance checks only the first and last of these four boxes.
            sportsCheckBox.Checked      = (appData.LockScreenContent & AppData.Content.Sports) == AppData.Content.Sports;
            entertainmentCheckBox.Checked = (appData.LockScreenContent & AppData.Content.Entertainment) == AppData.Content.Entertainment;
            lifestyleCheckBox.Checked   = (appData.LockScreenContent & AppData.Content.Lifestyle) == AppData.Content.Lifestyle;
            financeCheckBox.Checked     = (appData.LockScreenContent & AppData.Content.Finance) == AppData.Content.Finance;

			// Handlers are attached only after the initial values are set, so filling the boxes
			// here does not trigger a save.
			sportsCheckBox.CheckedChanged += OnSportsChanged;
			entertainmentCheckBox.CheckedChanged += OnEntertainmentChanged;
			lifestyleCheckBox.CheckedChanged += OnLifeStyleChanged;
			financeCheckBox.CheckedChanged += OnFinanceChanged;
		}

        private async void OnSportsChanged(object sender, bool e)
		{
			// The settings are fetched fresh on every change, and the whole record is saved back
			// at the end, even when the change was refused.
			var appData = ObdeTecDatabase.Instance().GetAppData();
			if (e)
			{
				appData.LockScreenContent |= AppData.Content.Sports;
			}
			else if (!await CanBeSwitchedOff(appData.LockScreenContent, AppData.Content.Sports))
			{
				// The handler is detached while the box is forced back on; otherwise setting
				// Checked would re-enter this handler with true.
				sportsCheckBox.CheckedChanged -= OnSportsChanged;
				sportsCheckBox.Checked = true;
				sportsCheckBox.CheckedChanged += OnSportsChanged;
			}
			else
			{
				appData.LockScreenContent &= ~AppData.Content.Sports;
			}
			ObdeTecDatabase.Instance().SaveAppData(appData);
		}

		private async void OnEntertainmentChanged(object sender, bool e)
		{
			var appData = ObdeTecDatabase.Instance().GetAppData();
			if (e)
			{
				appData.LockScreenContent |= AppData.Content.Entertainment;
			}
			else if (!await CanBeSwitchedOff(appData.LockScreenContent, AppData.Content.Entertainment))
			{
				entertainmentCheckBox.CheckedChanged -= OnEntertainmentChanged;
				entertainmentCheckBox.Checked = true;
				entertainmentCheckBox.CheckedChanged += OnEntertainmentChanged;
			}
			else
			{
				appData.LockScreenContent &= ~AppData.Content.Entertainment;
			}
            ObdeTecDatabase.Instance().SaveAppData(appData);
        }

		private async void OnLifeStyleChanged(object sender, bool e)
		{
			var appData = ObdeTecDatabase.Instance().GetAppData();
			if (e)
			{
				appData.LockScreenContent |= AppData.Content.Lifestyle;
			}
			else if (!await CanBeSwitchedOff(appData.LockScreenContent, AppData.Content.Lifestyle))
			{
				lifestyleCheckBox.CheckedChanged -= OnLifeStyleChanged;
				lifestyleCheckBox.Checked = true;
				lifestyleCheckBox.CheckedChanged += OnLifeStyleChanged;
			}
			else
			{
				appData.LockScreenContent &= ~AppData.Content.Lifestyle;
			}
			ObdeTecDatabase.Instance().SaveAppData(appData);
		}

		private async void OnFinanceChanged(object sender, bool e)
		{
			var appData = ObdeTecDatabase.Instance().GetAppData();
			if (e)
			{
				appData.LockScreenContent |= AppData.Content.Finance;
			}
			else if (!await CanBeSwitchedOff(appData.LockScreenContent, AppData.Content.Finance))
			{
				financeCheckBox.CheckedChanged -= OnFinanceChanged;
				financeCheckBox.Checked = true;
				financeCheckBox.CheckedChanged += OnFinanceChanged;
			}
			else
			{
				appData.LockScreenContent &= ~AppData.Content.Finance;
			}
			ObdeTecDatabase.Instance().SaveAppData(appData);
        }

		private async Task<bool> CanBeSwitchedOff(AppData.Content value, AppData.Content flag)
		{
			// This works on the local copy of the mask. With only Sports set, removing Sports
			// leaves 0, so the alert is shown and false keeps the box checked. With
			// Sports|Finance, Finance remains, so the flag may be cleared.
			value &= ~flag;
			if (value == 0)
			{
				await DisplayAlert(AppConstants.StrContentError, AppConstants.StrContentBody, AppConstants.StrOK);
				return false;
			}

			return true;
		}
	}
}
