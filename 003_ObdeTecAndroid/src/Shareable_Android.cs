/*
 * Offers plain text to other apps through the Android send action, registered with the Forms
 * DependencyService.
 */
using Android.Content;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(ObdeTec.Android.Shareable_Android))]

namespace ObdeTec.Android
{
    public class Shareable_Android : IShareable
    {
        public Shareable_Android() {

        }
        public void Share(string text)
        {
            Intent sendIntent = new Intent();
            sendIntent.SetAction(Intent.ActionSend);
            sendIntent.PutExtra(Intent.ExtraText, text);
            sendIntent.SetType("text/plain");

            // Forms.Context is the context passed to Forms.Init. Because the intent is not wrapped
            // in a chooser, Android picks the receiving app or asks the user to choose.
            Xamarin.Forms.Forms.Context.StartActivity(sendIntent);
        }
    }
}
