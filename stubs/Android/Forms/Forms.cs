// Stands in for the Xamarin.Forms Android platform (Forms.Init and its platform services): it puts
// the real Forms core on the Android stand-in's UI thread. Nothing is drawn.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.Dependency (typeof (ResourcesProvider))]
[assembly: Xamarin.Forms.ExportRenderer (typeof (Xamarin.Forms.Page), typeof (PageRenderer))]

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static bool IsInitialized { get; private set; }

		// The activity that called Init last.
		public static Context Context { get; private set; }

		public static void Init (Activity activity, Bundle bundle)
		{
			Context = activity;
			if (IsInitialized)
				return;
			// The head's references are loaded so that their [assembly: ...] registrations are found.
			foreach (var name in activity.GetType ().Assembly.GetReferencedAssemblies ())
				Assembly.Load (name);
			// Idiom is always Phone in this stub, whereas Xamarin.Forms on Android sets Tablet
			// when the configuration's smallest screen width is 600 dp or more.
			Device.SetIdiom (TargetIdiom.Phone);
			// Registers the [assembly: ExportRenderer] renderers and the [assembly: Dependency] types.
			Registrar.RegisterAll (new[] { typeof (ExportRendererAttribute) });
			// The Dependency types once more, as a DependencyService call before Init has already
			// looked only at the assemblies loaded then.
			var register = typeof (DependencyService).GetMethods ().First (m => m.Name == "Register" && m.GetGenericArguments ().Length == 1);
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies ().Where (a => !a.IsDynamic))
				foreach (var dependency in assembly.GetCustomAttributesData ().Where (a => a.AttributeType == typeof (DependencyAttribute)))
					register.MakeGenericMethod ((Type)dependency.ConstructorArguments [0].Value).Invoke (null, null);
			IsInitialized = true;
		}
	}

	static class FormsPlatform
	{
		// The platform is loaded with the app, as on a phone: Device calls made before Forms.Init
		// (the app's static constants) find their platform services.
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Load ()
		{
			Device.PlatformServices = new AndroidPlatformServices ();
			Device.Info = new AndroidDeviceInfo ();
		}
	}

	[AttributeUsage (AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute (Type handler, Type target) : base (handler, target)
		{
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	class AndroidPlatformServices : IPlatformServices
	{
		public bool IsInvokeRequired {
			get { return !Looper.MainLooper.IsCurrentThread; }
		}

		public string RuntimePlatform {
			get { return Device.Android; }
		}

		/// <summary>
		/// Always Light in this stub, whereas Xamarin.Forms on Android reads the night-mode flag
		/// from the current configuration's UI mode, so a dark system theme never reaches
		/// AppThemeBinding or RequestedThemeChanged here.
		/// </summary>
		public OSAppTheme RequestedTheme {
			get { return OSAppTheme.Light; }
		}

		public void BeginInvokeOnMainThread (Action action)
		{
			Looper.MainLooper.Post (action);
		}

		public Ticker CreateTicker ()
		{
			return new AndroidTicker ();
		}

		public Assembly[] GetAssemblies ()
		{
			return AppDomain.CurrentDomain.GetAssemblies ();
		}

		public string GetHash (string input)
		{
			return GetMD5Hash (input);
		}

		public string GetMD5Hash (string input)
		{
			using (var md5 = MD5.Create ())
				return string.Concat (md5.ComputeHash (Encoding.UTF8.GetBytes (input)).Select (b => b.ToString ("x2")));
		}

		// Text sizes in sp, as a phone's default theme gives them.
		public double GetNamedSize (NamedSize size, Type targetElementType, bool useOldSizes)
		{
			switch (size) {
			case NamedSize.Micro: return 10;
			case NamedSize.Small: return 14;
			case NamedSize.Medium: return 17;
			case NamedSize.Large: return 22;
			case NamedSize.Body: return 16;
			case NamedSize.Caption: return 12;
			case NamedSize.Header: return 96;
			case NamedSize.Title: return 24;
			case NamedSize.Subtitle: return 16;
			default: return 14;
			}
		}

		public Color GetNamedColor (string name)
		{
			return Color.Default;
		}

		public async Task<Stream> GetStreamAsync (Uri uri, CancellationToken cancellationToken)
		{
			var response = await new HttpClient ().GetAsync (uri, cancellationToken);
			response.EnsureSuccessStatusCode ();
			return await response.Content.ReadAsStreamAsync ();
		}

		public IIsolatedStorageFile GetUserStoreForApplication ()
		{
			return new AppStore ();
		}

		public void OpenUriAction (Uri uri)
		{
			(Forms.Context ?? global::Android.App.Application.Context).StartActivity (new Intent (Intent.ActionView, global::Android.Net.Uri.Parse (uri.ToString ())));
		}

		public void StartTimer (TimeSpan interval, Func<bool> callback)
		{
			long ms = (long)interval.TotalMilliseconds;
			Action tick = null;
			tick = () => {
				if (callback ())
					Looper.MainLooper.Post (tick, ms);
			};
			Looper.MainLooper.Post (tick, ms);
		}

		public void QuitApplication ()
		{
			var activity = Forms.Context as Activity;
			if (activity != null)
				activity.Finish ();
		}

		// No native views measure themselves here.
		public SizeRequest GetNativeSize (VisualElement view, double widthConstraint, double heightConstraint)
		{
			return new SizeRequest (Size.Zero);
		}
	}

	// The app's isolated storage (Forms keeps its image cache there): a folder in the phone's storage.
	class AppStore : IIsolatedStorageFile
	{
		readonly string root = global::Android.App.Application.Folder ("isolated");

		public Task CreateDirectoryAsync (string path)
		{
			Directory.CreateDirectory (Path.Combine (root, path));
			return Task.CompletedTask;
		}

		public Task<bool> GetDirectoryExistsAsync (string path)
		{
			return Task.FromResult (Directory.Exists (Path.Combine (root, path)));
		}

		public Task<bool> GetFileExistsAsync (string path)
		{
			return Task.FromResult (File.Exists (Path.Combine (root, path)));
		}

		public Task<DateTimeOffset> GetLastWriteTimeAsync (string path)
		{
			return Task.FromResult (new DateTimeOffset (File.GetLastWriteTimeUtc (Path.Combine (root, path))));
		}

		public Task<Stream> OpenFileAsync (string path, FileMode mode, FileAccess access)
		{
			return OpenFileAsync (path, mode, access, FileShare.Read);
		}

		public Task<Stream> OpenFileAsync (string path, FileMode mode, FileAccess access, FileShare share)
		{
			return Task.FromResult<Stream> (new FileStream (Path.Combine (root, path), mode, access, share));
		}
	}

	// Drives Forms animations from a timer, signalling on the UI thread.
	class AndroidTicker : Ticker
	{
		Timer timer;
		int pending;

		protected override void EnableTimer ()
		{
			timer = new Timer (_ => {
				if (Interlocked.Exchange (ref pending, 1) == 0)
					Looper.MainLooper.Post (() => {
						pending = 0;
						SendSignals (-1);
					});
			}, null, 16, 16);
		}

		protected override void DisableTimer ()
		{
			if (timer != null)
				timer.Dispose ();
			timer = null;
		}
	}

	class AndroidDeviceInfo : DeviceInfo
	{
		static global::Android.Util.DisplayMetrics Metrics {
			get { return (Forms.Context ?? global::Android.App.Application.Context).Resources.DisplayMetrics; }
		}

		public override Size PixelScreenSize {
			get { return new Size (Metrics.WidthPixels, Metrics.HeightPixels); }
		}

		public override Size ScaledScreenSize {
			get { return new Size (Metrics.WidthPixels / Metrics.Density, Metrics.HeightPixels / Metrics.Density); }
		}

		public override double ScalingFactor {
			get { return Metrics.Density; }
		}
	}

	// The styles that Device.Styles names, with the phone theme's text sizes.
	public class ResourcesProvider : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources ()
		{
			var resources = new ResourceDictionary ();
			resources [Device.Styles.TitleStyleKey] = TextStyle (NamedSize.Title);
			resources [Device.Styles.SubtitleStyleKey] = TextStyle (NamedSize.Subtitle);
			resources [Device.Styles.BodyStyleKey] = TextStyle (NamedSize.Body);
			resources [Device.Styles.CaptionStyleKey] = TextStyle (NamedSize.Caption);
			resources [Device.Styles.ListItemTextStyleKey] = TextStyle (NamedSize.Medium);
			resources [Device.Styles.ListItemDetailTextStyleKey] = TextStyle (NamedSize.Small);
			return resources;
		}

		static Style TextStyle (NamedSize size)
		{
			var style = new Style (typeof (Label));
			style.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize (size, typeof (Label)) });
			return style;
		}
	}
}
