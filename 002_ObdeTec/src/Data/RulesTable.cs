/*
 * SQLite row keyed at ID 1 holding the encrypted rules blob; unlike the other tables it has no
 * Dirty flag.
 */
using SQLite;

namespace ObdeTec.Data
{
	public class RulesTable
	{
		public RulesTable ()
		{
			ID = 1;
			Data = null;
		}

		[PrimaryKey]
		public int ID { get; set; }
		public byte[] Data { get; set; }
	}
}
