namespace ObdeTec
{
    /// <summary>
    /// Subscriber states as the service reports them in Profile.SubscriberState.
    /// </summary>
    public static class PaymentUtils
    {
        public class Subscriber
        {
            // A pre-paid number can't take part: it gets the prepaid notice and no lock screen
            // or background tasks.
            public static readonly Subscriber Suspended = new Subscriber(BririNix.Profile.SUBSCRIBER_PRE_PAID);

            Subscriber(int id)
            {
                ID = id;
            }

            public int ID { get; private set; }
        }
    }
}
