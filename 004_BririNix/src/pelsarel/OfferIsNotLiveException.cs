/*
 * Exception type whose constructor passes BaseException the fixed message "Offer is not live".
 */
namespace pelsarel
{
    public class OfferIsNotLiveException : BaseException
    {
        public OfferIsNotLiveException() : base("Offer is not live")
        {

        }
    }
}
