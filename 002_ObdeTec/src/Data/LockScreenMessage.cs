/*
 * SQLite row for a lock-screen message with an expiry value, optional data and a display count.
 */
using SQLite;

namespace ObdeTec.Data
{
	public class LockScreenMessage
	{
		public LockScreenMessage ()
		{
			ID = 0;
		}

		public LockScreenMessage( string message, long expireDate = 0, string data=null )
		{
			ID = 0;
			Text = message;
			ExpireDate = expireDate;
			// Every new message starts with the same display count from AppConstants; expireDate
			// defaults to 0 and data to null.
			DisplayCount = AppConstants.NumTimesToDisplayLockScreenMessage;
			MessageData = data;
		}

		[PrimaryKey, AutoIncrement]
		public int ID { get; set; }
		public string Text { get; set; }
		public long ExpireDate { get; set; }
		public int DisplayCount { get; set; }
		public string MessageData { get; set; }
	}
}
