/*
 * Exception type whose constructor passes BaseException the fixed message "Offer is expired".
 */
namespace pelsarel
{
    public class OfferHasExpiredException : BaseException
    {
        public OfferHasExpiredException() : base("Offer is expired")
        {

        }
    }
}
