/*
 * Closes itself as soon as it is created, so it never shows a screen of its own.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Runtime;
namespace ObdeTec.Android
{
    [Activity(Label = "ManageSpaceActivity")]
    public class ManageSpaceActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Finish();
        }
    }
}
