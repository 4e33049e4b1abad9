namespace pelsarel
{
    /// <summary>
    /// Gets thrown when the offer is not found in the system.
    /// </summary>
    public class CampaignIdNotFoundException : BaseException
    {
        /// <summary>
        /// Uses the word Offer in its message, while the type name says CampaignId.
        /// </summary>
        public CampaignIdNotFoundException() : base("Offer was not found in the system")
        {
        }
    }
}
