// Stand-in for the phone's screen: what the app shows, as text. The activity on top and its Forms
// page (title, then the visible elements in order, each with its x:Name), or the activity's own
// views, then the open dialogs with their buttons and the notifications posted. Each element
// keeps what the hands (Hands.cs) need to work it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AView = global::Android.Views.View;
using AViewGroup = global::Android.Views.ViewGroup;
using AWidget = Android.Widget;

namespace ObdeTec.Host
{
	public class Item
	{
		public string Kind;
		public string Name;
		public string Text;
		public string State;
		public object Target;
		public object Owner;
		public int Group, Index;
		public bool Tap;

		public override string ToString ()
		{
			var s = new StringBuilder ("  " + Kind);
			if (Name != null)
				s.Append (" " + Name);
			if (Text != null)
				s.Append (" \"" + Text.Replace ("\r", "").Replace ("\n", "\\n") + "\"");
			if (State != null)
				s.Append (" " + State);
			if (Tap)
				s.Append (" (tap)");
			return s.ToString ();
		}
	}

	public class Screen
	{
		public string Header;
		public readonly List<Item> Items = new List<Item> ();
		Dictionary<object, string> names;
		Page named;
		static Dictionary<int, string> ids;

		// Reads the screen; call it on the UI thread.
		public static Screen Read ()
		{
			var screen = new Screen ();
			var activity = Activity.Current;
			if (activity == null)
				screen.Header = "(no app on the screen)";
			else {
				var forms = activity as FormsApplicationActivity;
				var page = forms == null ? null : forms.CurrentPage;
				screen.Header = activity.GetType ().Name + (string.IsNullOrEmpty (activity.Title) ? "" : " \"" + activity.Title + "\"");
				if (page != null)
					screen.AddPage (page);
				// The activity's own views; over a Forms page, the panels its renderers add.
				screen.AddView (activity.FindViewById (global::Android.Resource.Id.Content));
			}
			foreach (var dialog in AlertDialog.Showing) {
				screen.Items.Add (new Item { Kind = "dialog", Text = dialog.Title + (dialog.Message == null ? "" : ": " + dialog.Message), Target = dialog,
					State = string.Join (" ", dialog.Buttons.Select (b => "[" + b + "]")) });
				if (dialog.View != null)
					screen.AddView (dialog.View);
			}
			foreach (var n in NotificationManager.Active)
				screen.Items.Add (new Item { Kind = "notification", Name = n.Key.ToString (), Text = n.Value.Title + ": " + n.Value.Text, Target = n.Key });
			return screen;
		}

		public override string ToString ()
		{
			var s = new StringBuilder ("[screen] " + Header + "\n");
			foreach (var item in Items)
				s.Append (item + "\n");
			return s.Append ("[end]").ToString ();
		}

		//-----------------------------------------------------------------------------------------------
		// Forms pages

		void AddPage (Page page)
		{
			var carousel = page.Parent as CarouselPage;
			Header += " / " + page.GetType ().Name + (string.IsNullOrEmpty (page.Title) ? "" : " \"" + page.Title + "\"");
			if (carousel == null)
				Add (page, page);
			else {
				// A carousel shows one slide at a time; the others are a swipe away, so all are listed.
				var slides = carousel.Children.ToList ();
				for (int i = 0; i < slides.Count; i++) {
					Items.Add (new Item { Kind = "slide", Text = (i + 1) + "/" + slides.Count, State = slides [i] == page ? "(shown)" : null, Target = slides [i], Owner = carousel });
					Add (slides [i], slides [i]);
				}
			}
			for (Element e = page; e != null; e = e.Parent) {
				var p = e as Page;
				if (p != null)
					foreach (var t in p.ToolbarItems)
						Items.Add (new Item { Kind = "toolbar", Name = NameOf (t, page), Target = t,
							Text = !string.IsNullOrEmpty (t.Text) || !(t.IconImageSource is FileImageSource) ? t.Text : ((FileImageSource)t.IconImageSource).File });
			}
		}

		// The page's fields name the elements that its XAML (x:Name) or its code keeps.
		string NameOf (Element e, Page page)
		{
			if (!string.IsNullOrEmpty (e.StyleId))
				return e.StyleId;
			if (names == null || named != page) {
				named = page;
				names = new Dictionary<object, string> ();
				for (var p = page as Element; p != null; p = p.Parent)
					for (var t = p.GetType (); t != null && t.Assembly != typeof (Element).Assembly; t = t.BaseType)
						foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							var v = f.GetValue (p) as Element;
							if (v != null && !names.ContainsKey (v) && !f.Name.Contains ("<"))
								names [v] = f.Name;
						}
			}
			string name;
			return names.TryGetValue (e, out name) ? name : null;
		}

		static bool HasTap (Element e)
		{
			var v = e as View;
			return v != null && v.GestureRecognizers.OfType<TapGestureRecognizer> ().Any ();
		}

		// Whether a tap here reaches a tap gesture (its own or an enclosing one's).
		static bool InTap (Element e)
		{
			for (; e != null && !(e is Page); e = e.Parent)
				if (HasTap (e))
					return true;
			return false;
		}

		void Add (Element e, Page page)
		{
			var ve = e as VisualElement;
			if (ve != null && !ve.IsVisible)
				return;
			string name = NameOf (e, page);
			var item = new Item { Name = name, Target = e, Tap = InTap (e) };
			int before = Items.Count;
			if (e is Label) {
				var l = (Label)e;
				item.Kind = "label";
				item.Text = l.FormattedText != null ? l.FormattedText.ToString () : l.Text;
			} else if (e is Button) {
				item.Kind = "button";
				item.Text = ((Button)e).Text;
				item.Tap = false;
			} else if (e is Entry || e is Editor) {
				var input = (InputView)e;
				item.Kind = "entry";
				item.Text = input.Text ?? "";
				item.State = string.IsNullOrEmpty (input.Placeholder) ? null : "(" + input.Placeholder + ")";
			} else if (e is Picker) {
				var p = (Picker)e;
				item.Kind = "picker";
				item.Text = p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items [p.SelectedIndex] : (p.Title ?? "");
				item.State = "{" + string.Join ("|", p.Items) + "}";
			} else if (e is DatePicker) {
				item.Kind = "date";
				item.Text = ((DatePicker)e).Date.ToString ("yyyy-MM-dd");
			} else if (e is Switch) {
				item.Kind = "switch";
				item.State = ((Switch)e).IsToggled ? "[on]" : "[off]";
			} else if (e is ObdeTec.CheckBox) {
				item.Kind = "checkbox";
				item.State = ((ObdeTec.CheckBox)e).Checked ? "[x]" : "[ ]";
				item.Tap = false;
			} else if (e is ObdeTec.RadioView) {
				var r = (ObdeTec.RadioView)e;
				item.Kind = "radio";
				item.Text = r.Title;
				item.State = r.Selected ? "(o)" : "( )";
			} else if (e is ListView) {
				AddList ((ListView)e, name, page);
				return;
			} else if (e is WebView) {
				var source = ((WebView)e).Source as UrlWebViewSource;
				item.Kind = "web";
				item.Text = source == null ? null : source.Url;
			} else if (e is ProgressBar) {
				item.Kind = "progress";
				item.State = (((ProgressBar)e).Progress * 100).ToString ("0", CultureInfo.InvariantCulture) + "%";
			} else {
				foreach (var child in Children (e))
					Add (child, page);
				// A tap area with nothing named or written in it still gets a line to tap.
				if (HasTap (e) && (Items.Count == before || e is Image)) {
					item.Kind = "tap";
					item.Text = TextOf (e);
					item.Tap = false;
					Items.Insert (before, item);
				} else if (Items.Count == before && !(e is Layout) && !(e is Page) && !(e is Image) && TextOf (e) != null) {
					item.Kind = "view";
					item.Text = TextOf (e);
					Items.Add (item);
				}
				return;
			}
			Items.Add (item);
		}

		// A custom view's text (Text or Title), or an image's file.
		static string TextOf (Element e)
		{
			var image = e is Image ? ((Image)e).Source as FileImageSource : null;
			if (image != null)
				return image.File;
			var p = e.GetType ().GetProperty ("Text") ?? e.GetType ().GetProperty ("Title");
			return p == null || p.PropertyType != typeof (string) ? null : (string)p.GetValue (e);
		}

		static IEnumerable<Element> Children (Element e)
		{
			var grid = e as Grid;
			if (grid != null)
				return grid.Children.OrderBy (Grid.GetRow).ThenBy (Grid.GetColumn).Cast<Element> ().ToList ();
			var content = e as ContentPage;
			if (content != null)
				return content.Content == null ? new Element[0] : new Element[] { content.Content };
			return ((IElementController)e).LogicalChildren.ToList ();
		}

		void AddList (ListView list, string name, Page page)
		{
			if (list.Header is Element)
				Add ((Element)list.Header, page);
			var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
			if (list.IsGroupingEnabled) {
				for (int g = 0; g < items.Count; g++) {
					Items.Add (new Item { Kind = "group", Name = name, Text = CellText (items [g], page) });
					var group = items.GetGroup (g);
					for (int i = 0; i < group.Count; i++)
						Items.Add (new Item { Kind = "row", Name = name, Text = CellText (group [i], page), Target = group [i], Owner = list, Group = g, Index = i });
				}
			} else
				for (int i = 0; i < items.Count; i++)
					Items.Add (new Item { Kind = "row", Name = name, Text = CellText (items [i], page), Target = items [i], Owner = list, Group = -1, Index = i });
			if (list.Footer is Element)
				Add ((Element)list.Footer, page);
		}

		// A row's text: a text cell's text and detail, or the texts that a view cell shows.
		string CellText (Cell cell, Page page)
		{
			var text = cell as TextCell;
			if (text != null)
				return string.IsNullOrEmpty (text.Detail) ? text.Text : text.Text + " | " + text.Detail;
			var view = cell as ViewCell;
			if (view == null || view.View == null)
				return null;
			var inner = new Screen { names = names, named = named };
			inner.Add (view.View, page);
			return string.Join (" | ", inner.Items.Where (i => !string.IsNullOrEmpty (i.Text)).Select (i => i.Text));
		}

		//-----------------------------------------------------------------------------------------------
		// The activity's own views (splash, lock screen, dialog views)

		void AddView (AView v)
		{
			if (v == null || v.Visibility != global::Android.Views.ViewStates.Visible)
				return;
			var item = new Item { Name = IdName (v.Id), Target = v };
			if (v is AWidget.CompoundButton) {
				item.Kind = v is AWidget.Switch ? "switch" : "checkbox";
				item.Text = ((AWidget.TextView)v).Text;
				item.State = ((AWidget.CompoundButton)v).Checked ? "[x]" : "[ ]";
			} else if (v is AWidget.EditText) {
				item.Kind = "entry";
				item.Text = ((AWidget.TextView)v).Text ?? "";
				item.State = ((AWidget.TextView)v).Hint == null ? null : "(" + ((AWidget.TextView)v).Hint + ")";
			} else if (v is AWidget.Button || v is AWidget.ImageButton) {
				item.Kind = "button";
				item.Text = v is AWidget.TextView ? ((AWidget.TextView)v).Text : null;
			} else if (v is AWidget.TextView) {
				item.Kind = "label";
				item.Text = ((AWidget.TextView)v).Text;
				if (string.IsNullOrEmpty (item.Text))
					return;
			} else {
				var g = v as AViewGroup;
				if (g != null)
					for (int i = 0; i < g.ChildCount; i++)
						AddView (g.GetChildAt (i));
				return;
			}
			Items.Add (item);
		}

		// The name of a view id, from the app's Resource.Id constants.
		static string IdName (int id)
		{
			if (ids == null) {
				ids = new Dictionary<int, string> ();
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies ().Where (a => a.GetReferencedAssemblies ().Any (n => n.Name == "Mono.Android"))) {
					Type[] types;
					try {
						types = a.GetTypes ();
					} catch (ReflectionTypeLoadException e) {
						types = e.Types.Where (t => t != null).ToArray ();
					}
					foreach (var t in types.Where (t => t.Name == "Id" && t.DeclaringType != null && t.DeclaringType.Name == "Resource"))
						foreach (var f in t.GetFields (BindingFlags.Public | BindingFlags.Static).Where (f => f.IsLiteral && f.FieldType == typeof (int)))
							ids [(int)f.GetRawConstantValue ()] = f.Name;
				}
			}
			string name;
			return id != 0 && ids.TryGetValue (id, out name) ? name : null;
		}
	}
}
