using Android.Runtime;

[assembly: global::Android.Runtime.ResourceDesignerAttribute ("Galdalix_Android.Resource", IsApplication=false)]
