/*
 * Subclasses WebView without adding any members or behavior of its own.
 */
using Xamarin.Forms;

namespace ObdeTec
{
	public class AffiliatesWebView : WebView
	{
		public AffiliatesWebView() {
		}
	}
}
