/*
 * Holds the app's settings as one SQLite row whose primary key the constructor fixes at 1. The
 * constructor supplies first-run defaults, Upgrade rewrites the display, content and prompt
 * settings when the stored version is 0, and Reset puts the five reminder counters and dates back
 * to -1. Content and AppFlags use power-of-two values so several can be combined with | and tested
 * bit by bit.
 */
using SQLite;

namespace ObdeTec.Data
{
	public class AppData
	{
		public enum Content
		{
			None = 0,
			News = 1,
			Sports = 2,
			Entertainment = 4,
			Lifestyle = 8,
			Finance = 16
		}

		public enum AppFlags
		{
			None                     = 0,
			ShowOnBoarding           = 1,
			ShowSubscriptionState    = 2,
			ShowNewOnShopAndSave     = 4,
		}

		public AppData()
		{
			ID = 1;
			AllowGPRSDataUsage = false;
			LockScreenOn = false;
			LockScreenHalfWayDate = 0;
			LockScreenNearEndDate = 0;
			NewInstall = true;
			DisplayWeather = true;
			DisplayClock = true;
			// Combines to 2|4|8|16 = 30, so News (1) is left out of the default.
			LockScreenContent = AppData.Content.Sports | AppData.Content.Entertainment | AppData.Content.Lifestyle | AppData.Content.Finance;
			AllowBatteryPrompt = true;
			AllowAdTrackingPrompt = true;
			// All three flags are set here: 1|2|4 = 7.
			ApplicationFlags = AppData.AppFlags.ShowOnBoarding | AppData.AppFlags.ShowSubscriptionState | AppData.AppFlags.ShowNewOnShopAndSave;
			// -1 marks a reminder counter, stage or date that has not started; Reset restores
			// these same five values.
			LockScreenTermsReminderCounter = -1;
			ProfileCompletionReminderStage = -1;
			ProfileCompletionReminderDate = -1;
			TermsCompletionReminderStage = -1;
			TermsCompletionReminderDate = -1;
		}

		public void Upgrade( int userVersion)
		{
			// v0 -> v1
			if (userVersion == 0)
			{
				DisplayWeather = true;
				DisplayClock = true;
				LockScreenContent = AppData.Content.Sports | AppData.Content.Entertainment | AppData.Content.Lifestyle | AppData.Content.Finance;
				AllowBatteryPrompt = true;
				AllowAdTrackingPrompt = true;
				// Unlike the constructor, this leaves ShowNewOnShopAndSave clear: 1|2 = 3.
				ApplicationFlags = AppData.AppFlags.ShowOnBoarding | AppData.AppFlags.ShowSubscriptionState;
				userVersion = 1;
			}
		}

		public void Reset()
		{
			LockScreenTermsReminderCounter	= -1;
			ProfileCompletionReminderStage	= -1;
			ProfileCompletionReminderDate	= -1;
			TermsCompletionReminderStage	= -1;
			TermsCompletionReminderDate		= -1;
		}

		[PrimaryKey]
		public int ID { get; set; }
		public bool AllowGPRSDataUsage { get; set; }
		public bool LockScreenOn { get; set; }
		public long LockScreenHalfWayDate { get; set; }
		public long LockScreenNearEndDate { get; set; }
		public bool NewInstall { get; set; }
		public bool DisplayWeather { get; set; }
		public bool DisplayClock { get; set; }
		public AppData.Content LockScreenContent { get; set; }
		public bool AllowBatteryPrompt { get; set; }
		public bool AllowAdTrackingPrompt { get; set; }
		public AppData.AppFlags ApplicationFlags { get; set; }
		public int LockScreenTermsReminderCounter { get; set; }
		public int ProfileCompletionReminderStage { get; set; }
		public long ProfileCompletionReminderDate { get; set; }
		public int TermsCompletionReminderStage { get; set; }
		public long TermsCompletionReminderDate { get; set; }
	}
}
