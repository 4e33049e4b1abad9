/*
 * Android renderer for AffiliatesWebView. After the base renderer builds the native WebView, it
 * lets that view accept third-party cookies on Lollipop and later, logging any failure instead of
 * throwing it. It then attaches a default WebChromeClient and turns off file access.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Webkit;

[assembly: ExportRenderer(typeof(ObdeTec.AffiliatesWebView), typeof(ObdeTec.Android.AffiliatesWebViewRenderer))]

namespace ObdeTec.Android
{
    public class AffiliatesWebViewRenderer : WebViewRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                // A throw from the cookie call is caught here, so the chrome client and the
                // file-access setting below are still applied.
                try
                {
                    if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.Lollipop)
                    {
                        CookieManager.Instance.SetAcceptThirdPartyCookies(Control, true);
                    }
                }
                catch (System.Exception e2)
                {
                    ObdeTec.App.LogMessage("AffiliatesWebViewRenderer", e2.Message, true);
                }
                Control.SetWebChromeClient(new WebChromeClient());
                Control.Settings.AllowFileAccess = false;
            }
        }
    }
}
