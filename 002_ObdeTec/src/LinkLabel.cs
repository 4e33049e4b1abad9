using System;
using Xamarin.Forms;

namespace ObdeTec
{
	public class LinkLabel : Label
	{
		/// <summary>
		/// Public delegate field; it stays null until something assigns it.
		/// </summary>
		public Action<int> Clicked;

		public LinkLabel ()
		{
		}
	}
}
