// Stand-ins for the lock-screen SDK's ad-network plugins, which can't be had. Ad services are not
// rebuilt: registering or unregistering a plugin is accepted and serves no ads.
using Android.Content;

namespace Com.Adenda.Plugin.FB.Audiencenetwork
{
	public static class AdendaFbAudiencePlugin
	{
		public static void Register (Context context) {}
		public static void Unregister (Context context) {}
	}
}

namespace Com.Adenda.Plugin.Admob
{
	public static class AdendaAdmobPlugin
	{
		public static void Register (Context context) {}
		public static void Unregister (Context context) {}
	}
}

namespace Com.Adenda.Plugin.Mopub
{
	public static class AdendaMoPubPlugin
	{
		public static void Register (Context context) {}
		public static void Unregister (Context context) {}
	}
}

namespace Com.Adenda.Plugin.Amazon
{
	public static class AdendaAmazonPlugin
	{
		public static void Unregister (Context context) {}
	}
}
