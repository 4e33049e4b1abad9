using System;

using System.Net.Http;
using System.Net;

namespace pelsarel
{
    /// <summary>
    /// A stateful service call Exception that holds a reference to the actual HttpRequestMessage
    /// and the actual HttpResponseMessage objects that gets sent to the Service during which, this
    /// exception occurs.
    /// </summary>
    public class GenericServiceCallException : BaseException
    {

        /// <summary>
        /// Both arguments are kept as they are, so callers can inspect headers and body after the
        /// failure.
        /// </summary>
        public GenericServiceCallException(HttpRequestMessage request, HttpResponseMessage response) : base("Generic Service Call Exception")
        {
			Request = request;
			Response = response;
			// Response may be null, for example when no reply arrived; StatusCode then stays at
			// its default of 0.
			if (Response != null) {
				StatusCode = Response.StatusCode;
			}
        }

		public HttpRequestMessage Request {
			get;
			private set;
		}

		public HttpResponseMessage Response {
			get;
			private set;
		}

		public HttpStatusCode StatusCode {
			get;
			private set;
		}
	}
}
