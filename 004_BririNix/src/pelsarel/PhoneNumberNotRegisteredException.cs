namespace pelsarel
{
    /// <summary>
    /// Gets thrown when the user has not registered the phone number.
    /// </summary>
    public class PhoneNumberNotRegisteredException : BaseException
    {
        /// <summary>
        /// Callers that catch one phone-number exception type do not catch the other.
        /// </summary>
        public PhoneNumberNotRegisteredException() : base("User hasn't registered this phone number with the system yet.")
        {
        }
    }
}
