namespace pelsarel
{
    /// <summary>
    /// Gets thrown when the given user is not found in the system.
    /// </summary>
    public class UserNotFoundException : BaseException
    {
        /// <summary>
        /// public default constructor.
        /// </summary>
        public UserNotFoundException() : base("Given User was not found in the system.")
        {
        }
    }
}
