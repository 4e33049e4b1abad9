namespace pelsarel
{
    /// <summary>
    /// Gets thrown when the card was not registered.
    /// </summary>
    public class TokenNotFoundException : BaseException
    {
        /// <summary>
        /// public default constructor.
        /// </summary>
        public TokenNotFoundException() : base("Card was not registered.")
        {
        }
    }
}
