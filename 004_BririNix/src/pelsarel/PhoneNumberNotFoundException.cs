namespace pelsarel
{
    /// <summary>
    /// Gets thrown when the user has not registered the phone number.
    /// </summary>
    public class PhoneNumberNotFoundException : BaseException
    {
        /// <summary>
        /// Same meaning as PhoneNumberNotRegisteredException; the two differ only in type and
        /// message wording.
        /// </summary>
        public PhoneNumberNotFoundException() : base("The user hasn't registered this phone number with the system yet.")
        {
        }
    }
}
