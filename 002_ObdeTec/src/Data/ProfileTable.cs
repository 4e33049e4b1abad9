/*
 * SQLite row keyed at ID 1 that holds the encrypted profile blob and a Dirty flag.
 */
using SQLite;

namespace ObdeTec.Data
{
	public class ProfileTable
	{
		public ProfileTable ()
		{
			ID = 1;
			Data = null;
		}

		[PrimaryKey]
		public int ID { get;set; }
		public bool Dirty { get; set; }
		public byte[] Data { get; set; }
	}
}
