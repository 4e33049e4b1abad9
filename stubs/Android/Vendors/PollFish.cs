// Stand-in for the survey SDK's entry class (its Java side can't be had). It calls the activity's
// listener interfaces from 005 as the SDK does: CustomInit offers one survey worth the price in
// cents from the setting POLLFISH_SURVEY_PRICE (default 50; 0 means no survey is available), and
// Show has the user take it: the survey is completed and its panel closed.
using System;
using Android.App;
using Android.OS;
using PollFishSDK.Constants;
using PollFishSDK.Interfaces;

namespace PollFishSDK.Main
{
	public static class PollFish
	{
		static Activity activity;
		static int surveyPrice;

		static void Post (Action action)
		{
			new Handler (Looper.MainLooper).Post (action);
		}

		public static void CustomInit (Activity activity, string apiKey, Position position, int indicatorPadding)
		{
			PollFish.activity = activity;
			int price;
			if (!int.TryParse (System.Environment.GetEnvironmentVariable ("POLLFISH_SURVEY_PRICE"), out price))
				price = 50;
			Post (() => {
				surveyPrice = price;
				if (price > 0)
					(activity as IPollfishSurveyReceivedListener)?.OnPollfishSurveyReceived (false, price);
				else
					(activity as IPollfishSurveyNotAvailableListener)?.OnPollfishSurveyNotAvailable ();
			});
		}

		public static void Show ()
		{
			Post (() => {
				int price = surveyPrice;
				if (activity == null || price <= 0)
					return;
				surveyPrice = 0;
				(activity as IPollfishOpenedListener)?.OnPollfishOpened ();
				(activity as IPollfishSurveyCompletedListener)?.OnPollfishSurveyCompleted (false, price);
				(activity as IPollfishClosedListener)?.OnPollfishClosed ();
			});
		}

		// Hides the survey indicator; nothing is drawn here.
		public static void Hide ()
		{
		}
	}
}
