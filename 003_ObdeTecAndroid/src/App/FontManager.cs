using System;
using System.Collections.Generic;
using Android.Graphics;

namespace ObdeTec.Android.App
{
	/// <summary>
	/// Loads each font from the app's assets once and hands out the same Typeface after that.
	/// </summary>
	public class FontManager
	{
		private static volatile FontManager instance;
		private static object syncRoot = new object ();
		private Dictionary<string, Typeface> typefaces = new Dictionary<string, Typeface> ();

		//-----------------------------------------------------------------------------------------------
		public static FontManager Instance ()
		{
			if (instance == null) {
				lock (syncRoot) {
					if (instance == null)
						instance = new FontManager ();
				}
			}
			return instance;
		}

		//-----------------------------------------------------------------------------------------------
		/// <summary>
		/// Null when the asset can't be loaded, so callers keep the default font.
		/// </summary>
		public Typeface GetTypeFace (string fontName)
		{
			lock (typefaces) {
				Typeface typeface;
				if (!typefaces.TryGetValue (fontName, out typeface)) {
					try {
						typeface = Typeface.CreateFromAsset (global::Android.App.Application.Context.Assets, fontName);
					} catch (Exception) {
					}
					typefaces [fontName] = typeface;
				}
				return typeface;
			}
		}
	}
}
