/*
 * Keeps a dated impression count and turns it into, or back from, an encrypted blob through the
 * ICrypto given to the constructor. Date holds UTC file-time ticks, which GetDate and SetDate
 * convert to and from DateTime. Set and Get copy both values from and to a
 * BririNix.ImpressionHistory, while ID stays outside the encoded bytes.
 */
using System;
using SQLite;
using System.IO;

namespace ObdeTec.Data
{
	public class ImpressionHistory
	{
		public ImpressionHistory (ICrypto crypto)
		{
			Crypto = crypto;
			ID = -1;
			Date = Utils.TimeNow ().ToFileTimeUtc ();
			ImpressionCount = 0;
		}

		public int ID { get; set; }
		public long Date { get; set; }
		public int ImpressionCount { get; set; }

		public DateTime GetDate ()
		{
			return DateTime.FromFileTimeUtc (Date);
		}

		public void SetDate (DateTime dt)
		{
			Date = dt.ToFileTimeUtc ();
		}

		public byte[] Encode()
		{
			MemoryStream ms = new MemoryStream ();
			BinaryWriter bw = new BinaryWriter(ms);
			// Layout is 8 bytes of Date then 4 bytes of count, 12 bytes before encryption; Decode
			// must read in this order.
			bw.Write(Date);
			bw.Write(ImpressionCount);

			return Crypto.Encrypt(ms.ToArray());
		}

		public void Decode( byte[] value )
		{
			byte[] decryptedBytes = Crypto.Decrypt(value);
			MemoryStream ms = new MemoryStream(decryptedBytes);
			BinaryReader br = new BinaryReader (ms);
			Date = br.ReadInt64();
			ImpressionCount = br.ReadInt32();
		}

		public bool IsEqual( ImpressionHistory a )
		{
			return !(Date != a.Date || 
				ImpressionCount != a.ImpressionCount);
		}

		public void Set( BririNix.ImpressionHistory a )
		{
			Date = a.Date;
			ImpressionCount = a.ImpressionCount;
		}

		public void Get( ref BririNix.ImpressionHistory a )
		{
			a.Date = Date;
			a.ImpressionCount = ImpressionCount;
		}

		private ICrypto Crypto;
	}
}
