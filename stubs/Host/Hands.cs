// Stand-in for the phone user's hands: the typed commands, each worked on the screen as it is
// (Screen.cs) on the UI thread. An element is found by its name or its text (case-insensitive;
// exact first, then a part of the text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Xamarin.Forms;
using AView = global::Android.Views.View;
using AWidget = Android.Widget;

namespace ObdeTec.Host
{
	public static class Hands
	{
		public const string Help = "commands: tap <name|text>, type <name> <text>, pick <name> <item>, check <name>, uncheck <name>, back, "
			+ "answer <button>, fling, unlock, broadcast boot|sim [number]|connectivity [off]|time|<action> [name=value ...], quit";

		static InputView focused;

		// Thrown when the element or dialog asked for is not on the screen (yet).
		public class NotFound : Exception
		{
			public NotFound (string message) : base (message)
			{
			}
		}

		// Does one command line; returns what it reports, or null. Runs on the UI thread.
		public static string Do (string line)
		{
			var words = Split (line);
			if (words.Count == 0)
				return null;
			string verb = words [0].ToLowerInvariant ();
			string arg1 = words.Count > 1 ? words [1] : null;
			string rest = words.Count > 2 ? string.Join (" ", words.Skip (2)) : null;
			string all = words.Count > 1 ? string.Join (" ", words.Skip (1)) : null;
			switch (verb) {
			case "tap":
				Tap (Find (Screen.Read (), all));
				return null;
			case "type":
				Type (Find (Screen.Read (), arg1, "entry"), rest ?? "");
				return null;
			case "pick":
				Pick (Find (Screen.Read (), arg1, "picker", "date"), rest ?? "");
				return null;
			case "check":
			case "uncheck":
				Check (Find (Screen.Read (), all, "switch", "checkbox"), verb == "check");
				return null;
			case "back":
				Back ();
				return null;
			case "answer":
				Answer (all);
				return null;
			case "fling":
				Fling ();
				return null;
			case "unlock":
				return Sdk.Adenda.Lockscreen.AdendaAgent.Unlock () ? null : "the lock screen is off: nothing to unlock";
			case "broadcast":
				Broadcast (arg1, rest);
				return null;
			default:
				return Help;
			}
		}

		// Words split on spaces; "double quotes" keep spaces in one word.
		static List<string> Split (string line)
		{
			var words = new List<string> ();
			int i = 0;
			while (i < line.Length) {
				while (i < line.Length && line [i] == ' ')
					i++;
				if (i >= line.Length)
					break;
				int end;
				if (line [i] == '"') {
					end = line.IndexOf ('"', i + 1);
					if (end < 0)
						end = line.Length;
					words.Add (line.Substring (i + 1, end - i - 1));
					i = end + 1;
				} else {
					end = line.IndexOf (' ', i);
					if (end < 0)
						end = line.Length;
					words.Add (line.Substring (i, end - i));
					i = end;
				}
			}
			return words;
		}

		static Item Find (Screen screen, string what, params string[] kinds)
		{
			if (string.IsNullOrEmpty (what))
				throw new ArgumentException ("say which element");
			var items = screen.Items.Where (i => i.Target != null && (kinds.Length == 0 || kinds.Contains (i.Kind))).ToList ();
			Func<string, bool> same = s => string.Equals (s, what, StringComparison.OrdinalIgnoreCase);
			var found = items.FirstOrDefault (i => same (i.Name)) ?? items.FirstOrDefault (i => same (i.Text))
				?? items.FirstOrDefault (i => i.Kind == "entry" && i.State != null && same (i.State.Trim ('(', ')')))
				?? items.FirstOrDefault (i => i.Text != null && i.Text.StartsWith (what, StringComparison.OrdinalIgnoreCase))
				?? items.FirstOrDefault (i => i.Text != null && i.Text.IndexOf (what, StringComparison.OrdinalIgnoreCase) >= 0);
			if (found == null)
				throw new NotFound ("not on the screen: " + what);
			return found;
		}

		static void Tap (Item item)
		{
			if (item.Kind == "row") {
				var list = (ListView)item.Owner;
				if (item.Group < 0)
					list.NotifyRowTapped (item.Index, (Cell)item.Target);
				else
					list.NotifyRowTapped (item.Group, item.Index, (Cell)item.Target);
				return;
			}
			if (item.Kind == "toolbar") {
				((IMenuItemController)item.Target).Activate ();
				return;
			}
			if (item.Kind == "notification") {
				NotificationManager.Open ((int)item.Target);
				return;
			}
			if (item.Kind == "dialog")
				throw new ArgumentException ("answer a dialog with one of its buttons");
			if (item.Kind == "slide") {
				((CarouselPage)item.Owner).CurrentPage = (ContentPage)item.Target;
				return;
			}
			var native = item.Target as AView;
			if (native != null) {
				if (!native.PerformClick ())
					throw new ArgumentException ("nothing happens on a tap there");
				return;
			}
			var element = (Element)item.Target;
			// A slide that is not shown is swiped to first.
			for (Element e = element; e != null; e = e.Parent) {
				var carousel = e.Parent as CarouselPage;
				if (carousel != null && carousel.CurrentPage != e)
					carousel.CurrentPage = (ContentPage)e;
			}
			var button = element as Button;
			if (button != null) {
				button.SendClicked ();
				return;
			}
			// The tap goes to the nearest gesture at or around the element, or to the row it is in.
			for (Element e = element; e != null && !(e is Page); e = e.Parent) {
				var view = e as View;
				var tap = view == null ? null : view.GestureRecognizers.OfType<TapGestureRecognizer> ().FirstOrDefault ();
				if (tap != null) {
					tap.SendTapped (view);
					return;
				}
				var cell = e as Cell;
				var list = cell == null ? null : cell.Parent as ListView;
				if (list != null) {
					var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
					if (list.IsGroupingEnabled) {
						for (int g = 0; g < items.Count; g++) {
							int i = items.GetGroup (g).IndexOf (cell);
							if (i >= 0) {
								list.NotifyRowTapped (g, i, cell);
								return;
							}
						}
					} else
						list.NotifyRowTapped (items.IndexOf (cell), cell);
					return;
				}
			}
			throw new ArgumentException ("nothing happens on a tap there");
		}

		// Typing goes into the entry that has the focus; moving it there takes it from the last one.
		static void Type (Item item, string text)
		{
			var entry = item.Target as InputView;
			if (entry == null) {
				((AWidget.TextView)item.Target).Text = text;
				return;
			}
			if (focused != entry) {
				if (focused != null)
					focused.SetValueFromRenderer (VisualElement.IsFocusedPropertyKey, false);
				focused = entry;
				entry.SetValueFromRenderer (VisualElement.IsFocusedPropertyKey, true);
			}
			entry.Text = text;
		}

		static void Pick (Item item, string choice)
		{
			var date = item.Target as DatePicker;
			if (date != null) {
				date.Date = DateTime.Parse (choice, CultureInfo.InvariantCulture);
				return;
			}
			var picker = (Picker)item.Target;
			var items = picker.Items.ToList ();
			int index = items.FindIndex (s => string.Equals (s, choice, StringComparison.OrdinalIgnoreCase));
			if (index < 0)
				index = items.FindIndex (s => s != null && s.StartsWith (choice, StringComparison.OrdinalIgnoreCase));
			if (index < 0)
				index = items.FindIndex (s => s != null && s.IndexOf (choice, StringComparison.OrdinalIgnoreCase) >= 0);
			if (index < 0)
				throw new ArgumentException ("no such item: " + choice);
			picker.SelectedIndex = index;
		}

		static void Check (Item item, bool check)
		{
			if (item.Target is Switch)
				((Switch)item.Target).IsToggled = check;
			else if (item.Target is ObdeTec.CheckBox)
				((ObdeTec.CheckBox)item.Target).Checked = check;
			else
				((AWidget.CompoundButton)item.Target).Checked = check;
		}

		// Back closes an open dialog that allows it, else goes to the activity.
		static void Back ()
		{
			var dialog = AlertDialog.Showing.LastOrDefault ();
			if (dialog != null) {
				if (dialog.Cancelable)
					dialog.Dismiss ();
				return;
			}
			var activity = Activity.Current;
			if (activity != null)
				activity.OnBackPressed ();
		}

		// A finger swiped up across the shown activity: a press, and its release 300 px higher
		// 100 ms later, handed to the activity's touch handling.
		static void Fling ()
		{
			var activity = Activity.Current;
			if (activity == null)
				throw new NotFound ("no activity is shown");
			long now = Environment.TickCount64;
			activity.OnTouchEvent (global::Android.Views.MotionEvent.Obtain (now, now, global::Android.Views.MotionEventActions.Down, 200, 600, 0));
			activity.OnTouchEvent (global::Android.Views.MotionEvent.Obtain (now, now + 100, global::Android.Views.MotionEventActions.Up, 200, 300, 0));
		}

		static void Answer (string button)
		{
			if (AlertDialog.Showing.Count == 0)
				throw new NotFound ("no dialog is open");
			foreach (var dialog in AlertDialog.Showing.Reverse ())
				if (dialog.Answer (button))
					return;
			throw new NotFound ("no such button on the dialog: " + button);
		}

		// The system's broadcasts, by their short names, or any action.
		static void Broadcast (string what, string arg)
		{
			Intent intent;
			switch ((what ?? "").ToLowerInvariant ()) {
			case "boot":
				intent = new Intent (Intent.ActionBootCompleted);
				break;
			case "sim":
				// A new SIM: its number (if given) is what the phone now reports.
				if (arg != null)
					System.Environment.SetEnvironmentVariable ("ANDROID_LINE1_NUMBER", arg);
				intent = new Intent ("android.intent.action.SIM_STATE_CHANGED");
				break;
			case "connectivity":
				intent = new Intent (global::Android.Net.ConnectivityManager.ConnectivityAction);
				if (arg == "off")
					intent.PutExtra (global::Android.Net.ConnectivityManager.ExtraNoConnectivity, true);
				break;
			case "time":
				intent = new Intent (Intent.ActionTimeChanged);
				break;
			case "":
				throw new ArgumentException ("say which broadcast: boot, sim, connectivity, time or an action");
			default:
				// Extras as name=value words; a whole number goes as an int.
				intent = new Intent (what);
				foreach (var extra in (arg ?? "").Split (' ', StringSplitOptions.RemoveEmptyEntries)) {
					string[] kv = extra.Split ('=', 2);
					int n;
					if (int.TryParse (kv [1], out n))
						intent.PutExtra (kv [0], n);
					else
						intent.PutExtra (kv [0], kv [1]);
				}
				break;
			}
			global::Android.App.Application.Context.SendBroadcast (intent);
		}
	}
}
