/*
 * Checks that a survey offer of 120 reported to the shared helper marks a survey available worth
 * 99, and that completing it clears availability and publishes 99 with the "OnSurveyCompleted"
 * message. Each test starts on a new phone number.
 */
using ObdeTec;
using Xamarin.Forms;
using Xunit;

namespace ObdeTec.Tests
{
    public class PollfishHelperTests
    {
        public PollfishHelperTests()
        {
            TestPhone.NewNumber();
        }

        [Fact]
        public void SurveysOfferAndCreditTheUsersShareOfThePrice()
        {
            int completed = 0;
            var subscriber = new object();
            // The handler copies the message's amount into a local. It is unsubscribed right after
            // completion so later messages cannot write into it.
            MessagingCenter.Subscribe<PollfishHelper, int>(subscriber, "OnSurveyCompleted", (sender, amount) => completed = amount);

            PollfishHelper.Instance().OnSurveyReceived(120);
            Assert.True(PollfishHelper.Instance().IsSurveyAvailable());
            Assert.Equal(99, PollfishHelper.Instance().GetSurveyAvailableAmount());

            PollfishHelper.Instance().OnSurveyCompleted(120);
            MessagingCenter.Unsubscribe<PollfishHelper, int>(subscriber, "OnSurveyCompleted");
            Assert.False(PollfishHelper.Instance().IsSurveyAvailable());
            Assert.Equal(99, completed);
        }
    }
}
