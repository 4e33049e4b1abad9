using Android.Runtime;

[assembly: global::Android.Runtime.ResourceDesignerAttribute ("Adenda_Android.Resource", IsApplication=false)]
