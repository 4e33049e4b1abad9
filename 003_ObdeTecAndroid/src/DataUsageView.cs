/*
 * A LinearLayout that inflates a four-line layout into itself when it is constructed, so that
 * callers can set all four lines of text with one Update call.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Util;
using Object = Java.Lang.Object;
using Android.Graphics;

namespace ObdeTec.Android
{
    public class DataUsageView : LinearLayout
    {

        public DataUsageView(Context context)
            : base(context)
        {
            Initialize();
        }

        public DataUsageView(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
            Initialize();
        }

        public DataUsageView(Context context, IAttributeSet attrs, int defStyle) :
            base(context, attrs, defStyle)
        {
            Initialize();
        }

        /// <summary>
        /// Every constructor calls this, so the child views exist whether the view is built from
        /// code or from XML.
        /// </summary>
        void Initialize()
        {
            var inflater = LayoutInflater.FromContext(Context);

            // With attachToRoot set to true, the inflated views become children of this layout,
            // which is how FindViewById in Update finds them.
            inflater.Inflate(Resource.Layout.datausage_layout, this, true);
        }

        /// <summary>
        /// Each argument sets the text of the TextView with the matching number.
        /// </summary>
        public void Update(string line1, string line2, string line3, string line4)
        {
            TextView tv = FindViewById<TextView>(Resource.Id.dataTextView1);
            tv.Text = line1;

            tv = FindViewById<TextView>(Resource.Id.dataTextView2);
            tv.Text = line2;

            tv = FindViewById<TextView>(Resource.Id.dataTextView3);
            tv.Text = line3;

            tv = FindViewById<TextView>(Resource.Id.dataTextView4);
            tv.Text = line4;
        }
    }

}
