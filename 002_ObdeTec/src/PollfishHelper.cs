/*
 * Holds the current survey state in one shared instance and turns each survey callback into a
 * MessagingCenter message for the pages. The received, not-available and not-eligible callbacks
 * also send OnPollFishInit after their own message. A page that subscribes only to OnPollFishInit
 * therefore hears about each of these outcomes, but not about completion or closing.
 */
using Xamarin.Forms;

namespace ObdeTec
{
    /// <summary>
    /// Keeps the survey SDK's state for the pages and passes its callbacks on through
    /// MessagingCenter, with this helper as the sender. Amounts are the user's share of the
    /// survey price (Rules.SurveyAdjuster), in cents.
    /// </summary>
    public class PollfishHelper
    {
        private static object syncRoot = new object();
        private static PollfishHelper instance;

        private bool surveyAvailable;
        private int surveyAmount;

        public static PollfishHelper Instance()
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new PollfishHelper();
                    }
                }
            }
            return instance;
        }

        public bool IsSurveyAvailable()
        {
            return surveyAvailable;
        }

        public int GetSurveyAvailableAmount()
        {
            return surveyAmount;
        }

        /// <summary>
        /// Multiplies by the rules' SurveyAdjuster and truncates toward zero. A price of 150 with
        /// an adjuster of 0.5 gives 75, and with 0.33 it gives 49 (49.5 truncated).
        /// </summary>
        private int UserAmount(int surveyPrice)
        {
            return (int)(surveyPrice * ObdeTecDatabase.Instance().GetRules().SurveyAdjuster);
        }

        public void OnSurveyReceived(int surveyPrice)
        {
            // The amount is stored before the messages go out, so a subscriber that calls
            // GetSurveyAvailableAmount sees the new value.
            surveyAmount = UserAmount(surveyPrice);
            surveyAvailable = true;
            MessagingCenter.Send<PollfishHelper, int>(this, "OnSurveyReceived", surveyAmount);
            MessagingCenter.Send<PollfishHelper>(this, "OnPollFishInit");
        }

        public void OnSurveyCompleted(int surveyPrice)
        {
            surveyAvailable = false;
            // The completed amount is worked out from this call's price and is not stored.
            // surveyAmount keeps the last received value.
            MessagingCenter.Send<PollfishHelper, int>(this, "OnSurveyCompleted", UserAmount(surveyPrice));
        }

        public void OnSurveyNotAvailable()
        {
            surveyAvailable = false;
            MessagingCenter.Send<PollfishHelper>(this, "OnSurveyNotAvailable");
            MessagingCenter.Send<PollfishHelper>(this, "OnPollFishInit");
        }

        public void OnUserNotEligible()
        {
            surveyAvailable = false;
            MessagingCenter.Send<PollfishHelper>(this, "OnUserNotEligible");
            MessagingCenter.Send<PollfishHelper>(this, "OnPollFishInit");
        }

        public void OnSurveyClosed()
        {
            // Closing leaves surveyAvailable unchanged.
            MessagingCenter.Send<PollfishHelper>(this, "OnSurveyClosed");
        }
    }
}
