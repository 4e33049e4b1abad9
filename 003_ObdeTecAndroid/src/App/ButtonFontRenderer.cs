/*
 * Android renderer for ButtonFont that, once the base renderer has created the native button,
 * gives it the typeface FontManager returns for AppConstants.FontStagWebMedium.
 */
using Android.Graphics;
using Android.Text;
using ObdeTec.Data;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ObdeTec.ButtonFont), typeof(ObdeTec.Android.App.ButtonFontRenderer))]

namespace ObdeTec.Android.App
{
    public class ButtonFontRenderer : ButtonRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            Control.Typeface = FontManager.Instance().GetTypeFace(AppConstants.FontStagWebMedium);
        }
    }
}
