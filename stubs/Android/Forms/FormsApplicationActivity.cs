// Stands in for the Xamarin.Forms Android platform's activities: LoadApplication shows the app's
// page, follows its navigation (main page, navigation stacks, carousels, modals), gives each page
// shown its [assembly: ExportRenderer] renderer, and turns alerts and action sheets into dialogs.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	public class FormsApplicationActivity : Activity
	{
		Application application;
		Page shown;
		readonly Dictionary<VisualElement, IVisualElementRenderer> renderers = new Dictionary<VisualElement, IVisualElementRenderer> ();
		readonly HashSet<Page> followed = new HashSet<Page> ();
		bool started, paused;

		// The page on the screen (for the host): the top modal page or the main page, and in it
		// the current page of each navigation or multi page.
		public Page CurrentPage {
			get { return Top (false); }
		}

		// With follow, each container passed is watched for its current page changing.
		Page Top (bool follow)
		{
			if (application == null || application.MainPage == null)
				return null;
			var modals = application.MainPage.Navigation.ModalStack;
			var page = modals.Count > 0 ? modals [modals.Count - 1] : application.MainPage;
			var container = page as IPageContainer<Page>;
			while (container != null && container.CurrentPage != null) {
				if (follow && followed.Add (page))
					page.PropertyChanged += OnContainerChanged;
				page = container.CurrentPage;
				container = page as IPageContainer<Page>;
			}
			return page;
		}

		protected void LoadApplication (Application application)
		{
			this.application = application;
			Application.SetCurrentApplication (application);
			application.PropertyChanged += (s, e) => {
				if (e.PropertyName == "MainPage")
					Refresh ();
			};
			application.ModalPushed += (s, e) => Refresh ();
			application.ModalPopped += (s, e) => Refresh ();
			MessagingCenter.Subscribe<Page, AlertArguments> (this, Page.AlertSignalName, OnAlert);
			MessagingCenter.Subscribe<Page, ActionSheetArguments> (this, Page.ActionSheetSignalName, OnActionSheet);
			Refresh ();
		}

		void OnContainerChanged (object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "CurrentPage")
				Refresh ();
		}

		// Hides the page that left the screen, drops the renderers of pages gone from the app,
		// and shows the new page with its renderer.
		void Refresh ()
		{
			var page = Top (true);
			if (page == shown)
				return;
			var old = shown;
			shown = page;
			if (old != null) {
				Shown (old, false);
				old.SendDisappearing ();
			}
			foreach (var element in renderers.Keys.Where (e => !InApplication (e)).ToList ())
				Drop (element);
			if (page != null) {
				if (!renderers.ContainsKey (page)) {
					Render (page);
					foreach (var view in page.Descendants ().OfType<VisualElement> ())
						Render (view);
					page.DescendantAdded += OnDescendantAdded;
					page.DescendantRemoved += OnDescendantRemoved;
					renderers [page].View.DispatchAttached (true);
				}
				for (var parent = page.Parent as Page; parent != null; parent = parent.Parent as Page)
					parent.IsPlatformEnabled = true;
				Shown (page, true);
				page.SendAppearing ();
			}
		}

		void OnDescendantAdded (object sender, ElementEventArgs e)
		{
			foreach (var view in new[] { e.Element }.Concat (e.Element.Descendants ()).OfType<VisualElement> ())
				Render (view);
		}

		void OnDescendantRemoved (object sender, ElementEventArgs e)
		{
			foreach (var view in new[] { e.Element }.Concat (e.Element.Descendants ()).OfType<VisualElement> ())
				Drop (view);
		}

		// Creates the renderer registered for the element's type, if any, and gives it the element.
		// The element is then on the platform (alerts and other queued page calls go out).
		void Render (VisualElement element)
		{
			element.IsPlatformEnabled = true;
			var scroll = element as IScrollViewController;
			if (scroll != null) {
				scroll.ScrollToRequested -= OnScrollToRequested;
				scroll.ScrollToRequested += OnScrollToRequested;
			}
			var type = Registrar.Registered.GetHandlerType (element.GetType ());
			if (type == null || renderers.ContainsKey (element))
				return;
			var renderer = (IVisualElementRenderer)System.Activator.CreateInstance (type);
			renderers [element] = renderer;
			renderer.SetElement (element);
		}

		// A scroll view scrolls at once and reports it, as the platform's does (ScrollToAsync waits).
		static void OnScrollToRequested (object sender, ScrollToRequestedEventArgs e)
		{
			var scroll = (IScrollViewController)sender;
			var to = e.Mode == ScrollToMode.Position ? new Point (e.ScrollX, e.ScrollY) : scroll.GetScrollPositionForElement ((VisualElement)e.Element, e.Position);
			scroll.SetScrolledPosition (to.X, to.Y);
			scroll.SendScrollFinished ();
		}

		void Drop (VisualElement element)
		{
			IVisualElementRenderer renderer;
			if (!renderers.TryGetValue (element, out renderer))
				return;
			renderers.Remove (element);
			var page = element as Page;
			if (page != null) {
				page.DescendantAdded -= OnDescendantAdded;
				page.DescendantRemoved -= OnDescendantRemoved;
				renderer.View.DispatchAttached (false);
			}
			renderer.Dispose ();
		}

		void Shown (Page page, bool visible)
		{
			IVisualElementRenderer renderer;
			renderers.TryGetValue (page, out renderer);
			var pageRenderer = renderer as VisualElementRenderer<Page>;
			if (pageRenderer != null)
				pageRenderer.SetShown (visible);
		}

		bool InApplication (Element element)
		{
			while (element != null && element != application)
				element = element.Parent;
			return element != null;
		}

		void OnAlert (Page page, AlertArguments arguments)
		{
			if (!InApplication (page))
				return;
			var builder = new AlertDialog.Builder (this).SetTitle (arguments.Title).SetMessage (arguments.Message).SetCancelable (false);
			if (arguments.Accept != null)
				builder.SetPositiveButton (arguments.Accept, (o, e) => arguments.SetResult (true));
			builder.SetNegativeButton (arguments.Cancel, (o, e) => arguments.SetResult (false));
			builder.Show ();
		}

		// The sheet's buttons are the dialog's items (which = index), then destruction and cancel.
		void OnActionSheet (Page page, ActionSheetArguments arguments)
		{
			if (!InApplication (page))
				return;
			var dialog = new AlertDialog.Builder (this).SetTitle (arguments.Title).SetCancelable (false).Create ();
			var items = arguments.Buttons.ToArray ();
			for (int i = 0; i < items.Length; i++)
				dialog.SetButton (i, items [i], (o, e) => arguments.SetResult (items [e.Which]));
			if (arguments.Destruction != null)
				dialog.SetButton (AlertDialog.ButtonNegative, arguments.Destruction, (o, e) => arguments.SetResult (arguments.Destruction));
			if (arguments.Cancel != null)
				dialog.SetButton (AlertDialog.ButtonPositive, arguments.Cancel, (o, e) => arguments.SetResult (arguments.Cancel));
			dialog.Show ();
		}

		protected override void OnStart ()
		{
			base.OnStart ();
			if (application != null && !started)
				application.SendStart ();
			started = true;
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			if (application != null && paused)
				application.SendResume ();
			paused = false;
		}

		protected override void OnPause ()
		{
			paused = true;
			if (application != null)
				application.SendSleep ();
			base.OnPause ();
		}

		protected override void OnDestroy ()
		{
			MessagingCenter.Unsubscribe<Page, AlertArguments> (this, Page.AlertSignalName);
			MessagingCenter.Unsubscribe<Page, ActionSheetArguments> (this, Page.ActionSheetSignalName);
			foreach (var element in renderers.Keys.ToList ())
				Drop (element);
			base.OnDestroy ();
		}

		// Back goes to the top modal page, then to the main page (a navigation page pops), and
		// leaves the activity when neither handles it.
		public override void OnBackPressed ()
		{
			var main = application == null ? null : application.MainPage;
			if (main != null && main.Navigation.ModalStack.Count > 0) {
				if (!main.Navigation.ModalStack.Last ().SendBackButtonPressed ())
					main.Navigation.PopModalAsync ();
				return;
			}
			if (main != null && main.SendBackButtonPressed ())
				return;
			base.OnBackPressed ();
		}
	}

	// The Forms 1.x activity base that TermsConditionsActivity still names.
	public class AndroidActivity : Activity
	{
	}
}
