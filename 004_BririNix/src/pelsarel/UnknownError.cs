using System;

namespace pelsarel
{
    /// <summary>
    /// Gets thrown when an unknown error occurs.
    /// </summary>
    public class UnknownError : BaseException
    {
        public UnknownError() : base("An Uknown Error")
        {
        }

        /// <summary>
        /// Keeps the original exception as the inner exception, so its details stay available to
        /// callers.
        /// </summary>
        public UnknownError(Exception src) : base("An Unknown-Generic Error", src)
        {
        }

    }
}
