/*
 * Android renderer for BindableListView that, once the native list exists, turns off long-click
 * handling on it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ObdeTec.BindableListView), typeof(ObdeTec.Android.BindableListViewRenderer))]

namespace ObdeTec.Android
{
    public class BindableListViewRenderer : ListViewRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                Control.LongClickable = false;
            }
        }
    }
}
