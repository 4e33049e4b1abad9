/*
 * Default selector that turns on every authentication method for every request and ignores the
 * report of which methods were chosen.
 */
using System.Net.Http;

namespace BririNix
{
	public class HttpSecurityMethodsSelectorDefaultImpl : IHttpSecurityMethodsSelector
	{
		public HttpSecurityMethodsSelectorDefaultImpl()
		{
		}

		public bool ShouldUseBasicAuthentication(HttpRequestMessage request)
		{
			return true;
		}
		public bool ShouldUseUpdatedBasicAuthentication(HttpRequestMessage request)
		{
			return true;
		}
		public bool ShouldUsePhoneNumber(HttpRequestMessage request)
		{
			return true;
		}
		public bool ShouldUseAppSecretCode(HttpRequestMessage request)
		{
			return true;
		}

		/// <summary>
		/// Discards the reported choices; nothing is stored.
		/// </summary>
		public void ReportSelectedMethods(HttpRequestMessage request, bool basic, bool phone, bool secret)
		{
		}
	}
}
