/*
 * Android renderer for LabelFont. When an element attaches, it applies the element's font family
 * through FontManager if one is set, its FontSize in scaled pixels, and an underline when
 * IsUnderline is true. Each later property change applies only the typeface again, reading the
 * element cached in the label field.
 */
using Android.Graphics;
using Android.Text;
using Android.Util;
using ObdeTec.Data;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ObdeTec.LabelFont), typeof(ObdeTec.Android.App.LabelFontRenderer))]

namespace ObdeTec.Android.App
{
    public class LabelFontRenderer : LabelRenderer
    {
        /// <summary>
        /// Set by OnElementChanged and read by OnElementPropertyChanged, so property handling
        /// relies on OnElementChanged having run first.
        /// </summary>
        private LabelFont label;

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            // A null NewElement means the renderer is being detached, so nothing is applied.
            if (e.NewElement == null)
                return;
            label = e.NewElement as LabelFont;

            if (label.FontFamily != null && label.FontFamily.Length > 0)
            {
                Control.Typeface = FontManager.Instance().GetTypeFace(label.FontFamily);
            }

            Control.SetTextSize(ComplexUnitType.Sp, (float)label.FontSize);

            if (label.IsUnderline)
            {
                // OR-ing adds the underline flag and keeps any paint flags already set.
                Control.PaintFlags |= PaintFlags.UnderlineText;
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (label.FontFamily != null && label.FontFamily.Length > 0)
            {
                Control.Typeface = FontManager.Instance().GetTypeFace(label.FontFamily);
            }
        }
    }
}
