using SQLite;

namespace ObdeTec.Data
{
	/// <summary>
	/// Row wrapper for an encrypted Amount, one row per earnings cycle; ID -1 marks a row that has
	/// not been inserted yet.
	/// </summary>
	public class AmountTable
	{
		public AmountTable ()
		{
			ID = -1;
			Data = null;
		}

		[PrimaryKey,AutoIncrement]
		public int ID { get;set; }
		public bool Dirty { get; set; }
		public byte[] Data { get; set; }
	}
}
