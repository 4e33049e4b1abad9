/*
 * Android renderer for LineLimitLabel that caps the native TextView at the element's LineLimit
 * lines and ends cut-off text with an ellipsis. It does nothing when the control or a
 * LineLimitLabel element is missing.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ObdeTec.LineLimitLabel), typeof(ObdeTec.Android.App.LineLimitLabelRenderer))]

namespace ObdeTec.Android.App
{
    public class LineLimitLabelRenderer : LabelRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            var customLabel = e.NewElement as LineLimitLabel;

            if (Control != null && customLabel != null)
            {
                Control.Ellipsize = global::Android.Text.TextUtils.TruncateAt.End;
                Control.SetMaxLines(customLabel.LineLimit);
            }
        }
    }
}
