/*
 * An SQLite row holding raw image bytes under an auto-incremented ID.
 */
using SQLite;

namespace ObdeTec.Data
{
	public class AdvertImage
	{
		public AdvertImage ()
		{
		}

		[AutoIncrement, PrimaryKey]
		public int ID { get; set; }

		public byte[] Data { get; set; }
	}
}
