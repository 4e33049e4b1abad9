/*
 * Exception for a request started while one is already running; the message has a default.
 */
using pelsarel;
using System.Net.Http;

namespace ObdeTec
{
    public class RequestAlreadyRunningException : BaseException
    {
        public RequestAlreadyRunningException(string message = "Request is already running") : base(message)
        {
        }
    }
}
