using System;
using SQLite;

namespace ObdeTec.Data
{
	public class Metric
	{
		/// <summary>
		/// SendAll is the OR of both targets (1 | 2 = 3), so it tests true for either flag.
		/// Buddy, Remote, Upload and LOG_TO_FLURRY name the same targets; Console, Force and
		/// RecordInstance only describe the metric. Every flag is DIRTY until the metric is
		/// posted, so a posted metric is left with NONE.
		/// </summary>
		[Flags]
		public enum eFlags
		{
			NONE = 0x0,
			SendBuddy = 0x1,
			SendAzure = 0x2,
			SendAll = 0x3,
			Console = 0x4,
			Force = 0x8,
			RecordInstance = 0x10,
			Buddy = SendBuddy,
			LOG_TO_FLURRY = SendBuddy,
			Remote = SendAzure,
			Upload = SendAzure,
			RemoteAndMandatory = SendAzure | Force,
			DIRTY = SendAll | Console | Force | RecordInstance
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
