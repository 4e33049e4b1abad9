/*
 * SQLite row pairing a string key with a string value and a DateTime, under an auto-incremented
 * ID.
 */
using System;
using SQLite;

namespace ObdeTec.Data
{
	public class MetaData
	{
		public MetaData ()
		{
		}

		[PrimaryKey,AutoIncrement]
		public int ID { get; set; }
		public string Key { get; set; }
		public string Data { get; set; }
		public DateTime Date { get; set; }
	}
}
