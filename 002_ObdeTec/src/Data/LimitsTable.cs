/*
 * SQLite row holding the encrypted limits blob and a Dirty flag; the constructor starts ID at 1.
 */
using SQLite;

namespace ObdeTec.Data
{
	public class LimitsTable
	{
		public LimitsTable ()
		{
			ID = 1;
			Data = null;
		}

		[AutoIncrement,PrimaryKey]
		public int ID { get; set; }
		public bool Dirty { get; set; }
		public byte[] Data { get; set; }
	}
}
