/*
 * Holds the user's profile fields and stores them as one encrypted binary blob through the ICrypto
 * given to the constructor. Dates are UTC file-time ticks, with Get and Set methods converting
 * them to DateTime. Encode and Decode share one fixed field order, and Upgrade appends to a stored
 * blob the fields its older version lacks. Set, Get and IsEqual move or compare subsets of the
 * fields against BririNix.Profile, and CanEarnLockScreenReward decides from LockScreenOffDate
 * alone.
 */
using System;
using SQLite;
using System.IO;

namespace ObdeTec.Data
{
	public class Profile
	{
		public Profile( ICrypto crypto )
		{
			Crypto = crypto;

			PhoneNumber = 0;
			SubscriberState = BririNix.Profile.SUBSCRIBER_UNKNOWN;
			// -1 marks Gender and DOB as not given; Upgrade writes whatever values these hold at
			// the time of the call.
			Gender = -1;
			DOB = -1;
			NeedsToReAcceptTC = false;
		}

		public long PhoneNumber { get; set; }
		public long SignUpStartDate { get; set; }
		public long EarningsEndDate { get; set; }
		public long TCAcceptedDate { get; set; }
		public int TCAcceptedVersion { get; set; }
		public long PFTCAcceptedDate { get; set; }
		public int PFTCAcceptedVersion { get; set; }
		public long LockScreenOffDate { get; set; }
		public int TotalSavings { get; set; }
		public int ProfileState { get; set; }
		public int SubscriberState { get; set; }
		public int Gender { get; set; }
		public long DOB { get; set; }
		public bool NeedsToReAcceptTC { get; set; }

		public DateTime GetSignUpStartDate()
		{
			return DateTime.FromFileTimeUtc(SignUpStartDate);
		}

		public DateTime GetEarningsEndDate()
		{
			return DateTime.FromFileTimeUtc(EarningsEndDate);
		}

		public DateTime GetLockScreenOffDate()
		{
			return DateTime.FromFileTimeUtc(LockScreenOffDate);
		}

		public DateTime GetTCAcceptedDate()
		{
			return DateTime.FromFileTimeUtc(TCAcceptedDate);
		}

		public DateTime GetPFTCAcceptedDate()
		{
			return DateTime.FromFileTimeUtc(PFTCAcceptedDate);
		}

		public void SetSignUpStartDate( DateTime dt )
		{
			SignUpStartDate = dt.ToFileTimeUtc();
		}

		public void SetEarningsEndDate( DateTime dt )
		{
			EarningsEndDate = dt.ToFileTimeUtc();
		}

		public void SetLockScreenOffDate( DateTime dt )
		{
			LockScreenOffDate = dt.ToFileTimeUtc();
		}

		public void SetTCAcceptedDate( DateTime dt )
		{
			TCAcceptedDate = dt.ToFileTimeUtc();
		}
		
		public void SetPFTCAcceptedDate( DateTime dt )
		{
			PFTCAcceptedDate = dt.ToFileTimeUtc();
		}

		public byte[] Encode()
		{
			MemoryStream ms = new MemoryStream ();
			BinaryWriter bw = new BinaryWriter(ms);
			// Seven longs, six ints and one bool make 81 bytes before encryption; Decode reads
			// them back in exactly this order.
			bw.Write(PhoneNumber);
			bw.Write(SignUpStartDate);
			bw.Write(EarningsEndDate);
			bw.Write(TCAcceptedDate);
			bw.Write(TCAcceptedVersion);
			bw.Write(PFTCAcceptedDate);
			bw.Write(PFTCAcceptedVersion);
			bw.Write(LockScreenOffDate);
			bw.Write(TotalSavings);
			bw.Write(ProfileState);
			bw.Write(SubscriberState);
			bw.Write(Gender);
			bw.Write(DOB);
			bw.Write(NeedsToReAcceptTC);
			return Crypto.Encrypt(ms.ToArray());
		}

		public void Decode( byte[] value )
		{
			byte[] decryptedBytes = Crypto.Decrypt(value);
			MemoryStream ms = new MemoryStream(decryptedBytes);
			BinaryReader br = new BinaryReader (ms);
			PhoneNumber = br.ReadInt64();
			SignUpStartDate = br.ReadInt64();
			EarningsEndDate = br.ReadInt64();
			TCAcceptedDate = br.ReadInt64();
			TCAcceptedVersion = br.ReadInt32();
			PFTCAcceptedDate = br.ReadInt64();
			PFTCAcceptedVersion = br.ReadInt32();
			LockScreenOffDate = br.ReadInt64();
			TotalSavings = br.ReadInt32();
			ProfileState = br.ReadInt32();
			SubscriberState = br.ReadInt32();
			Gender = br.ReadInt32();
			DOB = br.ReadInt64();
			NeedsToReAcceptTC = br.ReadBoolean();
		}

		public byte[] Upgrade( int userVersion, byte[] value )
		{
			byte[] decryptedBytes = Crypto.Decrypt(value);

			MemoryStream ms = new MemoryStream ();
			BinaryWriter bw = new BinaryWriter(ms);
			// The old plaintext is copied unchanged, and new fields are only ever appended after
			// it.
			bw.Write(decryptedBytes);

			// v0 -> v1
			if (userVersion == 0)
			{
				bw.Write(0L);	// pftc accept date
				bw.Write(0);	// pftc accept version
				userVersion = 1;
			}

			// Gender and DOB come from this instance, so they are -1 unless set before the call.
			// Trace for version 0: 12 bytes from the block above, 12 here and 1 below, 25 appended
			// in all; version 6 gets only the 1-byte flag, and version 7 or later gets nothing.
			if ( userVersion <= 5)
			{
				bw.Write( Gender );
				bw.Write( DOB );
				userVersion = 6;
			}

			if ( userVersion <= 6)
			{
				bw.Write( NeedsToReAcceptTC );
				userVersion = 7;
			}

			return Crypto.Encrypt(ms.ToArray());
		}

		public bool IsEqual( Profile p )
		{
			// Gender, DOB and NeedsToReAcceptTC are not part of this comparison.
			return !(PhoneNumber != p.PhoneNumber ||
				SignUpStartDate != p.SignUpStartDate ||
				EarningsEndDate != p.EarningsEndDate ||
				TCAcceptedDate != p.TCAcceptedDate ||
				TCAcceptedVersion != p.TCAcceptedVersion ||
				PFTCAcceptedDate != p.PFTCAcceptedDate ||
				PFTCAcceptedVersion != p.PFTCAcceptedVersion ||
				LockScreenOffDate != p.LockScreenOffDate ||
				TotalSavings != p.TotalSavings ||
				ProfileState != p.ProfileState ||
				SubscriberState != p.SubscriberState );
		}

		public void Set( BririNix.Profile p)
		{
			// Copies eight fields, taking StartDate into SignUpStartDate; PhoneNumber, the PFTC
			// pair, Gender, DOB and NeedsToReAcceptTC keep their current values.
			SignUpStartDate = p.StartDate;
			EarningsEndDate = p.EarningsEndDate;
			TCAcceptedDate = p.TCAcceptedDate;
			TCAcceptedVersion = p.TCAccepedVersion;
			LockScreenOffDate = p.LockScreenOffDate;
			TotalSavings = p.TotalSavings;
			ProfileState = p.ProfileState;
			SubscriberState = p.SubscriberState;
		}

		public void Get( ref BririNix.Profile p)
		{
			// SignUpStartDate goes out as StartDate, and unlike Set this also passes the PFTC
			// pair.
			p.StartDate = SignUpStartDate;
			p.EarningsEndDate = EarningsEndDate;
			p.TCAcceptedDate = TCAcceptedDate;
			p.TCAccepedVersion = TCAcceptedVersion;
			p.PFTCAcceptedDate = PFTCAcceptedDate;
			p.PFTCAcceptedVersion = PFTCAcceptedVersion;
			p.LockScreenOffDate = LockScreenOffDate;
			p.TotalSavings = TotalSavings;
			p.ProfileState = ProfileState;
			p.SubscriberState = SubscriberState;
		}

		public bool CanEarnLockScreenReward()
		{
			// True when no off date was ever stored (0), or when Utils.IsWithinHours reports the
			// off date within the grace period; the || skips the conversion when the value is 0.
			return LockScreenOffDate == 0 ||
				Utils.IsWithinHours (GetLockScreenOffDate (), AppConstants.LockScreenGracePeriodInHours);
		}

		private ICrypto Crypto;
	}
}
