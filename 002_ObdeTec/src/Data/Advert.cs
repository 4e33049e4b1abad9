/*
 * A row in an SQLite advert table, filled in by Set from a BririNix.Advert.
 */
using System;
using SQLite;


namespace ObdeTec.Data
{
	public class Advert
	{
		public Advert ()
		{
			// -1 is never produced by an AutoIncrement key.
			AdvertImage_ID = -1;
		}

		[AutoIncrement, PrimaryKey]
		public int ID { get; set; }

		public string ImageUrl { get; set; }
		public string Action { get; set; }
		public string Data { get; set; }
		public string Guid { get; set; }
		public int AdvertImage_ID { get; set; }
		public string ButtonText { get; set; }

		/// <summary>
		/// Set leaves ID and AdvertImage_ID unchanged.
		/// </summary>
		public void Set( BririNix.Advert a )
		{
			Guid = a.Guid;
			ImageUrl = a.ImageFileUrl;
			Data = a.Data;
			Action = a.Action;
			ButtonText = a.ButtonText;
		}
	}
}
