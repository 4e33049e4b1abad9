namespace pelsarel
{
    /// <summary>
    /// Gets thrown when the credit card isn't compatible with the offer.
    /// </summary>
    public class CreditCardNotCompatibleException : BaseException
    {
        /// <summary>
        /// public default constructor.
        /// </summary>
        public CreditCardNotCompatibleException() : base("Credit card is not compatible with this offer")
        {
        }
    }
}
