// Stand-in for Android's resources and layout inflation: a registry of the app's resource ids
// (from its generated Resource class) and its Resources folder, from which LayoutInflater builds
// views out of layout/*.xml. No phone behind it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
	// Resources.Register (typeof (Resource), dir) fills the registry from the nested classes of the
	// app's Resource class (Layout, Id, Drawable, String ...); without it, the first lookup takes
	// the class that an assembly names with [assembly: ResourceDesigner (..., IsApplication = true)],
	// else the app's class named Resource that has a nested Layout.
	// The folder (layout/, values/) is Register's dir, else setting ANDROID_RES_DIR, else ./Resources.
	public class Resources : Java.Lang.Object
	{
		internal const int ActionBarTitleId = 0x01020016;
		static readonly Resources system = new Resources ();
		static readonly Dictionary<string, int> ids = new Dictionary<string, int> ();
		static readonly Dictionary<int, string> names = new Dictionary<int, string> ();
		static Dictionary<string, string> strings;
		static bool registered;
		static int nextId = 0x7e000000;
		static string dir;

		public static Resources System {
			get { return system; }
		}

		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3f, ScaledDensity = 3f };

		public static string Folder {
			get {
				Ensure ();
				return dir ?? Environment.GetEnvironmentVariable ("ANDROID_RES_DIR") ?? Path.Combine (AppContext.BaseDirectory, "Resources");
			}
		}

		public static void Register (Type resourceClass, string resDir = null)
		{
			lock (ids) {
				registered = true;
				if (resDir != null)
					dir = resDir;
				foreach (var nested in resourceClass.GetNestedTypes ())
					foreach (var f in nested.GetFields (BindingFlags.Public | BindingFlags.Static).Where (f => f.FieldType == typeof (int))) {
						string key = nested.Name.ToLowerInvariant () + "/" + f.Name;
						int id = (int)f.GetValue (null);
						ids [key] = id;
						names [id] = key;
					}
			}
		}

		static void Ensure ()
		{
			if (registered)
				return;
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies ())
				foreach (var d in a.GetCustomAttributes<ResourceDesignerAttribute> ().Where (d => d.IsApplication))
					if (a.GetType (d.FullName) != null) {
						Register (a.GetType (d.FullName));
						return;
					}
			var resource = Android.App.Application.AppTypes ().FirstOrDefault (t => t.Name == "Resource" && t.GetNestedType ("Layout") != null);
			if (resource != null)
				Register (resource);
		}

		// The id of type/name; a name the Resource class lacks (an id only a layout declares) gets a new one.
		public static int Id (string type, string name)
		{
			Ensure ();
			lock (ids) {
				int id;
				if (!ids.TryGetValue (type + "/" + name, out id)) {
					ids [type + "/" + name] = id = ++nextId;
					names [id] = type + "/" + name;
				}
				return id;
			}
		}

		// "layout/SplashScreen" for that layout's id, or null.
		public static string NameOf (int id)
		{
			Ensure ();
			lock (ids) {
				string n;
				return names.TryGetValue (id, out n) ? n : null;
			}
		}

		public int GetIdentifier (string name, string defType, string defPackage)
		{
			if (defPackage == "android")
				return name == "action_bar_title" && defType == "id" ? ActionBarTitleId : 0;
			Ensure ();
			lock (ids) {
				int id;
				return ids.TryGetValue (defType + "/" + name, out id) ? id : 0;
			}
		}

		// A "@string/name" reference resolved from values/*.xml; other text is returned as it is.
		internal static string Text (string value)
		{
			if (value == null || !value.StartsWith ("@string/", StringComparison.Ordinal))
				return value;
			if (strings == null) {
				var all = new Dictionary<string, string> ();
				var values = Path.Combine (Folder, "values");
				if (Directory.Exists (values))
					foreach (var file in Directory.GetFiles (values, "*.xml"))
						foreach (var s in XDocument.Load (file).Root.Elements ("string"))
							all [(string)s.Attribute ("name")] = s.Value;
				strings = all;
			}
			string text;
			return strings.TryGetValue (value.Substring (8), out text) ? text : value;
		}

		public string GetString (int id)
		{
			var n = NameOf (id);
			return n == null ? null : Text ("@" + n);
		}
	}

	public class AssetManager : Java.Lang.Object
	{
		internal static readonly AssetManager Instance = new AssetManager ();

		// Assets sit beside the Resources folder, in Assets/.
		public Stream Open (string fileName)
		{
			return File.OpenRead (Path.Combine (Resources.Folder, "..", "Assets", fileName));
		}
	}
}

namespace Android.Views
{
	public class InflateException : Exception
	{
		public InflateException (string message) : base (message)
		{
		}
	}

	public class LayoutInflater : Java.Lang.Object
	{
		readonly Context context;

		LayoutInflater (Context context)
		{
			this.context = context;
		}

		public static LayoutInflater FromContext (Context context)
		{
			return new LayoutInflater (context);
		}

		public View Inflate (int resource, ViewGroup root)
		{
			return Inflate (resource, root, root != null);
		}

		public View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			// Layout files may be named in lower case (as aapt wants) or .axml (as Xamarin allows).
			var name = Resources.NameOf (resource);
			var dir = Path.Combine (Resources.Folder, "layout");
			var path = name == null || !Directory.Exists (dir) ? null : Directory.GetFiles (dir)
				.FirstOrDefault (f => string.Equals (Path.GetFileNameWithoutExtension (f), name.Substring (7), StringComparison.OrdinalIgnoreCase));
			if (path == null)
				throw new InflateException ("No layout for resource " + resource + " (" + name + ") under " + dir);
			var x = XDocument.Load (path).Root;
			if (x.Name.LocalName == "merge") {
				foreach (var child in x.Elements ())
					root.AddView (Build (child));
				return root;
			}
			var view = Build (x);
			if (attachToRoot && root != null) {
				root.AddView (view);
				return root;
			}
			return view;
		}

		View Build (XElement e)
		{
			if (e.Name.LocalName == "include")
				return Inflate (Resources.Id ("layout", ((string)e.Attribute ("layout")).Substring (8)), null, false);
			var attrs = new AttributeSet (e);
			var type = ViewType (e.Name.LocalName) ?? (e.HasElements ? typeof (Android.Widget.LinearLayout) : typeof (View));
			var ctor = type.GetConstructor (new[] { typeof (Context), typeof (IAttributeSet) });
			var view = ctor != null ? (View)ctor.Invoke (new object[] { context, attrs }) : (View)Activator.CreateInstance (type, context);
			string id = attrs.Get ("id");
			if (id != null)
				view.Id = Resources.Id ("id", id.Substring (id.IndexOf ('/') + 1));
			string vis = attrs.Get ("visibility");
			if (vis != null)
				view.Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
			var text = view as Android.Widget.TextView;
			if (text != null) {
				text.Text = Resources.Text (attrs.Get ("text"));
				text.Hint = Resources.Text (attrs.Get ("hint"));
			}
			var check = view as Android.Widget.CompoundButton;
			if (check != null && attrs.Get ("checked") == "true")
				check.Checked = true;
			var group = view as ViewGroup;
			if (group != null)
				foreach (var child in e.Elements ())
					group.AddView (Build (child));
			return view;
		}

		static Type ViewType (string name)
		{
			var own = typeof (View).Assembly;
			if (!name.Contains ("."))
				return new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select (ns => own.GetType (ns + name)).FirstOrDefault (t => t != null);
			return Android.App.Application.AppTypes ().Concat (own.GetTypes ())
				.FirstOrDefault (t => typeof (View).IsAssignableFrom (t) && string.Equals (t.FullName, name, StringComparison.OrdinalIgnoreCase));
		}

		sealed class AttributeSet : Java.Lang.Object, IAttributeSet
		{
			readonly XElement element;

			public AttributeSet (XElement element)
			{
				this.element = element;
			}

			public string Get (string name)
			{
				var a = element.Attributes ().FirstOrDefault (x => x.Name.LocalName == name);
				return a == null ? null : a.Value;
			}
		}
	}
}
