// Test-side stand-in for the Forms platform, kept small until the phone stand-in's Forms.Init is
// used here: main-thread work runs inline, the platform is Android, and the app's databases live
// in a fresh temporary folder for each test.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ObdeTec;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ObdeTec.Tests
{
	class FormsTestPlatform : IPlatformServices, ISystemResourcesProvider, INetworkUtils, ICrypto
	{
		/// <summary>
		/// Installs the platform once and opens empty databases.
		/// </summary>
		static FormsTestPlatform platform;

		public static void Init()
		{
			if (platform == null)
			{
				platform = new FormsTestPlatform();
				Device.PlatformServices = platform;
				DependencyService.RegisterSingleton<ISystemResourcesProvider>(platform);
				DependencyService.RegisterSingleton<INetworkUtils>(platform);
				DependencyService.RegisterSingleton<ICrypto>(platform);
				App.LogMessage = (tag, message, isError) => { };
			}

			string dir = Path.Combine(Path.GetTempPath(), "obdetec-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			ObdeTecDatabase.Destroy();
			ObdeTecDatabase.Instance().Init(new SQLiteConnection(Path.Combine(dir, "obdetec.db")), false, platform);
			ShopAndSaveDatabase.Destroy();
			ShopAndSaveDatabase.Instance().Init(new SQLiteConnection(Path.Combine(dir, "shopandsave.db")), false);
		}

		/// <summary>
		/// Lets a page's alerts reach MessagingCenter, as a shown page's would. Called in the test
		/// itself: the plain context keeps the runner from waiting on the page's async void
		/// handlers, which never finish without a renderer (a scroll, for one).
		/// </summary>
		public static void Show(Page page)
		{
			SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(page, true);
		}

		public bool IsInvokeRequired => false;
		public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
		public string RuntimePlatform => Device.Android;
		public void BeginInvokeOnMainThread(Action action) => action();
		public Ticker CreateTicker() => null;
		public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
		public string GetHash(string input) => input;
		public string GetMD5Hash(string input) => input;
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
		public Color GetNamedColor(string name) => Color.Default;
		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(null);
		public IIsolatedStorageFile GetUserStoreForApplication() => null;
		public void OpenUriAction(Uri uri) { }
		public void StartTimer(TimeSpan interval, Func<bool> callback) { }
		public void QuitApplication() { }
		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
		public IResourceDictionary GetSystemResources() => new ResourceDictionary();

		public bool IsConnectionAvailable() => true;
		public bool IsConnectedToWifi() => true;
		public bool IsAirplaneModeOn() => false;

		public void Init(string password) { }
		public byte[] Encrypt(byte[] bytesToEncrypt) => bytesToEncrypt;
		public byte[] Decrypt(byte[] encryptedBytes) => encryptedBytes;
	}
}
