using System;
using SQLite;

namespace ObdeTec.Data
{
	public class Metric
	{
		/// <summary>
		/// SendAll is the OR of both targets (1 | 2 = 3), so it tests true for either flag.
		/// </summary>
		[Flags]
		public enum eFlags
		{
			SendBuddy = 0x1,
			SendAzure = 0x2,
			SendAll = 0x3
		}

		public Metric ()
		{
			// New metrics go to SendBuddy only unless the flags are changed.
			Flags = eFlags.SendBuddy;
		}

		[PrimaryKey,AutoIncrement]
		public int ID { get; set; }
		public string Key { get; set; }
		public string Data { get; set; }
		public DateTime Date { get; set; }
		public Metric.eFlags Flags { get; set; }
	}
}
