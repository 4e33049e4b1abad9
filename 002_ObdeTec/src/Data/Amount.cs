/*
 * Holds earnings amounts and counters, which it turns into an encrypted binary blob and back
 * through the ICrypto given to the constructor. Decode must read fields in the same order and
 * widths that Encode writes them, or every later field comes out wrong. Set and Get copy values
 * from and to BririNix.Amount, and GetEarnings computes the total payable.
 */
using System;
using System.IO;

namespace ObdeTec.Data
{
	public class Amount
	{
		ICrypto Crypto;

		public Amount (ICrypto crypto )
		{
			Crypto = crypto;

			// ID is not written by Encode and not compared by IsEqual.
			ID = -1;
			VideoAmount = 0;
			SurveyAmount = 0;
			SwipeAmount = 0;

			VideoCount = 0;
			SurveyCount = 0;
			SwipeCount = 0;
			SwipeGoal = 0;
			LockScreenCredit = 0;
			ImpressionQualified = true;
		}
		
		public int ID { get; set; }

		public long EarningsEndDate { get; set; }

		public int VideoAmount { get; set; }
		public int SurveyAmount { get; set; }
		public int SwipeAmount { get; set; }

		public int VideoCount { get; set;}
		public int SurveyCount { get; set; }
		public int SwipeCount { get; set; }

		public int SwipeGoal { get; set;}

		public int LockScreenCredit { get; set; }
		public bool ImpressionQualified { get; set; }
		
		/// <summary>
		/// Plaintext layout: an 8-byte EarningsEndDate, then eight 4-byte ints, then a 1-byte bool,
		/// for 41 bytes in all before encryption.
		/// </summary>
		public byte[] Encode()
		{
			var memoryStream = new MemoryStream();
			var br = new BinaryWriter (memoryStream);
			
			br.Write (EarningsEndDate);
			
			br.Write (VideoAmount);
			br.Write (SurveyAmount);
			br.Write (SwipeAmount);
			
			br.Write (VideoCount);
			br.Write (SurveyCount);
			br.Write (SwipeCount);
			br.Write (SwipeGoal);
			br.Write (LockScreenCredit);
			br.Write (ImpressionQualified);
			
			return Crypto.Encrypt (memoryStream.ToArray() );
		}
		
		/// <summary>
		/// If the decrypted buffer is shorter than the 41-byte layout, BinaryReader throws
		/// EndOfStreamException partway through, and the fields read before that point have already
		/// been overwritten.
		/// </summary>
		public void Decode( byte[] value )
		{
			var decrypt = Crypto.Decrypt (value);
			
			var memoryStream = new MemoryStream (decrypt);
			var br = new BinaryReader (memoryStream);
			
			EarningsEndDate = br.ReadInt64();
			
			VideoAmount = br.ReadInt32();
			SurveyAmount = br.ReadInt32();
			SwipeAmount = br.ReadInt32();
			
			VideoCount = br.ReadInt32();
			SurveyCount = br.ReadInt32();
			SwipeCount = br.ReadInt32();
			SwipeGoal = br.ReadInt32 ();
			LockScreenCredit = br.ReadInt32();
			ImpressionQualified = br.ReadBoolean();
		}
		
		public DateTime GetEarningsEndDate()
		{
			// EarningsEndDate holds Windows file time: 100-nanosecond ticks since 1601 UTC, as
			// written by SetEarningsEndDate.
			return DateTime.FromFileTimeUtc( EarningsEndDate );
		}
		
		public void SetEarningsEndDate( DateTime dt )
		{
			EarningsEndDate = dt.ToFileTimeUtc ();
		}
		
		public bool IsEqual( Amount a )
		{
			return (EarningsEndDate == a.EarningsEndDate &&
				VideoAmount == a.VideoAmount &&
				SurveyAmount == a.SurveyAmount &&
				SwipeAmount == a.SwipeAmount &&
				VideoCount == a.VideoCount &&
				SurveyCount == a.SurveyCount &&
				SwipeCount == a.SwipeCount &&
				SwipeGoal == a.SwipeGoal &&
				LockScreenCredit == a.LockScreenCredit &&
				ImpressionQualified == a.ImpressionQualified);
		}
		
		public void Set( BririNix.Amount a )
		{
			EarningsEndDate = a.EarningsEndDate;
			VideoAmount = a.VideoAmount;
			SurveyAmount = a.SurveyAmount;
			SwipeAmount = a.SwipeAmount;
			
			VideoCount = a.VideoCount;
			SurveyCount = a.SurveyCount;
			SwipeCount = a.SwipeCount;
			SwipeGoal = a.SwipeGoal;
			
			LockScreenCredit = a.LockScreenCredit;
			ImpressionQualified = a.ImpressionQualified;
		}
		
		/// <summary>
		/// Copies every field except EarningsEndDate into the caller's object.
		/// </summary>
		public void Get( ref BririNix.Amount a )
		{
			a.VideoAmount = VideoAmount;
			a.SurveyAmount = SurveyAmount;
			a.SwipeAmount = SwipeAmount;
			
			a.VideoCount = VideoCount;
			a.SurveyCount = SurveyCount;
			a.SwipeCount = SwipeCount;
			a.SwipeGoal = SwipeGoal;
			
			a.LockScreenCredit = LockScreenCredit;
			a.ImpressionQualified = ImpressionQualified;
		}
		
		public int GetEarnings()
		{
			var total = 0;
			
			total += VideoAmount;
			total += SurveyAmount;
			
			// Video 50 and Survey 20 with Swipe 30, SwipeCount 8 and SwipeGoal 10 gives 70. With
			// SwipeCount 10 it gives 100. With the default goal of 0, the swipe amount counts
			// whenever ImpressionQualified is set.
			if( ImpressionQualified && SwipeCount >= SwipeGoal )
				total += SwipeAmount;
				
			return total;
		}
	}
}
