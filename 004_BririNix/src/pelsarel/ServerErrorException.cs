using System;
using System.Net;

namespace pelsarel
{
    /// <summary>
    /// Server Error Exception raised when a StatusCode (header) 500 or above
    /// is returned by the server.
    /// </summary>
    public class ServerErrorException : BaseException
    {
        #region Fields&Properties
        /// <summary>
        /// The status code if applicable.
        /// </summary>
        public HttpStatusCode StatusCode { get; private set; }
        #endregion

        /// <summary>
        /// Public Default Constructor (with a default message)
        /// </summary>
        public ServerErrorException()
            : base("Server Error Exception (StatusCode: 500-599)")
        {

        }

        /// <summary>
        /// StatusCode stays at its default of 0 with this overload.
        /// </summary>
        public ServerErrorException(string msg)
            : base(msg)
        {
        }

        public ServerErrorException(string msg, WebException inner)
            : base(msg, inner)
        {
            // A WebException carries no status code here, so 0 marks it as not applicable.
            this.StatusCode = 0;
        }

        /// <summary>
        /// Only this overload records a real HTTP status code.
        /// </summary>
        public ServerErrorException(string msg, HttpStatusCode statusCode)
            : base(msg)
        {
            this.StatusCode = statusCode;
        }
    }
}
