/*
 * Tracks two rate windows, one for swipes and one for videos, each as a start time and a counter,
 * and stores them as one encrypted blob through the given ICrypto. Window starts are UTC file-time
 * ticks, which the Get and Set date methods convert to DateTime. Set and Get copy all four values
 * from and to a BririNix.Limit, and IsEqual compares the same four.
 */
using System;
using SQLite;
using System.IO;

namespace ObdeTec.Data
{
	public class Limit
	{
		public Limit( ICrypto crypto)
		{
			Crypto = crypto;
			// 0 is the file-time epoch, so an unset window start converts to that instant rather
			// than to the current time.
			SwipesPerSwipeMinutesDate = 0;
			SwipesPerSwipeMinutesCounter = 0;

			VideosPerVideoMinutesDate = 0;
			VideoPerVideoMinutesCounter = 0;
		}

		/// <summary>
		/// The swipe window start itself serves as the SQLite primary key.
		/// </summary>
		[PrimaryKey]
		public long SwipesPerSwipeMinutesDate { get; set; }
		public int SwipesPerSwipeMinutesCounter { get; set; }
		public long VideosPerVideoMinutesDate { get; set; }
		public int VideoPerVideoMinutesCounter { get; set; }

		public DateTime GetSwipesPerSwipeMinutesDate ()
		{
			return DateTime.FromFileTimeUtc (SwipesPerSwipeMinutesDate);
		}

		public void SetSwipesPerSwipeMinutesDate (DateTime dt)
		{
			SwipesPerSwipeMinutesDate = dt.ToFileTimeUtc ();
		}

		public DateTime GetVideosPerVideoMinutesDate ()
		{
			return DateTime.FromFileTimeUtc (VideosPerVideoMinutesDate);
		}

		public void SetVideosPerVideoMinutesDate (DateTime dt)
		{
			VideosPerVideoMinutesDate = dt.ToFileTimeUtc ();
		}

		public byte[] Encode()
		{
			MemoryStream ms = new MemoryStream ();
			BinaryWriter bw = new BinaryWriter(ms);
			// Layout is long, int, long, int: 24 bytes before encryption. Decode reads the same
			// order, so reordering breaks blobs already stored.
			bw.Write(SwipesPerSwipeMinutesDate);
			bw.Write(SwipesPerSwipeMinutesCounter);
			bw.Write(VideosPerVideoMinutesDate);
			bw.Write(VideoPerVideoMinutesCounter);

			return Crypto.Encrypt(ms.ToArray());
		}

		public void Decode( byte[] value )
		{
			byte[] decryptedBytes = Crypto.Decrypt(value);
			MemoryStream ms = new MemoryStream(decryptedBytes);

			BinaryReader br = new BinaryReader (ms);
			SwipesPerSwipeMinutesDate = br.ReadInt64();
			SwipesPerSwipeMinutesCounter = br.ReadInt32();
			VideosPerVideoMinutesDate = br.ReadInt64();
			VideoPerVideoMinutesCounter = br.ReadInt32();
		}

		public bool IsEqual( Limit p )
		{
			return !(SwipesPerSwipeMinutesDate != p.SwipesPerSwipeMinutesDate || 
				SwipesPerSwipeMinutesCounter != p.SwipesPerSwipeMinutesCounter ||
				VideosPerVideoMinutesDate != p.VideosPerVideoMinutesDate ||
				VideoPerVideoMinutesCounter != p.VideoPerVideoMinutesCounter );
		}

		public void Set( BririNix.Limit p)
		{
			SwipesPerSwipeMinutesDate = p.SwipesPerSwipeMinutesDate;
			SwipesPerSwipeMinutesCounter = p.SwipesPerSwipeMinutesCounter;
			VideosPerVideoMinutesDate = p.VideosPerVideoMinutesDate;
			VideoPerVideoMinutesCounter = p.VideoPerVideoMinutesCounter;
		}

		public void Get( ref BririNix.Limit p)
		{
			p.SwipesPerSwipeMinutesDate = SwipesPerSwipeMinutesDate;
			p.SwipesPerSwipeMinutesCounter = SwipesPerSwipeMinutesCounter;
			p.VideosPerVideoMinutesDate = VideosPerVideoMinutesDate;
			p.VideoPerVideoMinutesCounter = VideoPerVideoMinutesCounter;
		}

		private ICrypto Crypto;
	}
}
