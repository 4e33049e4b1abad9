/*
 * Base exception type with no members of its own; it only forwards an optional message and inner
 * exception to Exception.
 */
using System;

namespace pelsarel
{
    public class BaseException : Exception
    {
        public BaseException()
        {
        }

        public BaseException(string Message)
            : base(Message)
        { }
        public BaseException(string Message, Exception inner)
            : base(Message, inner)
        { }
    }
}
