using System;
using Xamarin.Forms;

namespace ObdeTec
{
	public class LinkLabel : Label
	{
		/// <summary>
		/// Public delegate field; it stays null until something assigns it. The argument is the
		/// index of the link tapped.
		/// </summary>
		public Action<int> Clicked;

		public LinkLabel ()
		{
			// A tap opens the text's first link.
			var tap = new TapGestureRecognizer ();
			tap.Tapped += (sender, e) => {
				if (Clicked != null)
					Clicked (0);
			};
			GestureRecognizers.Add (tap);
		}
	}
}
