/*
 * Holds server-set rules, such as credits, goals, ad ratios, terms versions, rate limits and
 * feature switches, and stores them as one encrypted blob through the given ICrypto. The
 * constructor fills defaults, Set copies every property from a BririNix.Rules, and Encode and
 * Decode share one field order. Upgrade decrypts an older stored blob and appends the fields its
 * version lacks. It adds them in the same order Encode places them at the end of the layout, then
 * re-encrypts the result.
 */
using SQLite;
using System.IO;

namespace ObdeTec.Data
{
	public class Rules
	{
		public enum FunctionType
		{
			/// <summary>
			/// Bit values, so Function can hold several of these at once.
			/// </summary>
			WatchAndSave = 0x1,
			AnswerAndSave = 0x2,
			SwipeAndSave = 0x4,
			ShopAndSave = 0x8
		};

		public Rules( ICrypto crypto)
		{
			Crypto = crypto;

			LockScreenCredit = 500;
			SwipeGoal = 600;
			VideoCredit = 1;
			// The default 0.8333f is stored as a 4-byte float and read back with ReadSingle.
			SurveyAdjuster = 0.8333f;
			RatioJALVARIAAds = 5;
			RatioAOLContent = 20;
			RatioAOLAds = 75;
			TCVersion = 1;
			PollFishTCVersion = 1;
			// Default is 1|2|4 = 7, so ShopAndSave (8) starts off.
			Function = (int)(Rules.FunctionType.WatchAndSave | Rules.FunctionType.AnswerAndSave | Rules.FunctionType.SwipeAndSave);
			SwipesPerSwipeMinutes = 20;
			SwipeMinutes = 1;
			VideosPerVideoMinutes = 20;
			VideoMinutes = 1;
			ImpressionsPerImpressionDays = 0;
			ImpressionDays = 0;
			AndroidClientVersion = string.Empty;
			AOLLockScreenConfig = string.Empty;
			AdaptTvConfig = string.Empty;
			RatioSponsorAds = 0;
			LocationReportingModeEnabled = false;
			AdCachingEnabled = false;
			MobileDataLimitKB = 0;
			MobileDataLimitMinutes = 0;
		}

		public int LockScreenCredit { get; set;  }
		public int SwipeGoal { get; set;  }
		public int VideoCredit { get; set;  }
		public float SurveyAdjuster { get; set;  }
		public int RatioJALVARIAAds { get; set;  }
		public int RatioAOLContent { get; set;  }
		public int RatioAOLAds { get; set;  }
		public int TCVersion { get; set;  }
		public int PollFishTCVersion { get; set;  }
		public int Function { get; set;  }
		public int SwipesPerSwipeMinutes { get; set;  }
		public int SwipeMinutes { get; set;  }
		public int VideosPerVideoMinutes { get; set;  }
		public int VideoMinutes { get; set;  }
		public int ImpressionsPerImpressionDays { get; set;  }
		public int ImpressionDays { get; set;  }
		public string AndroidClientVersion { get; set;  }
		public string AOLLockScreenConfig { get; set; }
		public string AdaptTvConfig { get; set; }
		public int RatioSponsorAds { get; set; }
		public bool LocationReportingModeEnabled { get; set; }
		public bool AdCachingEnabled { get; set; }
		public int MobileDataLimitKB { get; set; }
		public int MobileDataLimitMinutes { get; set; }

		public byte[] Encode()
		{
			MemoryStream ms = new MemoryStream ();
			BinaryWriter bw = new BinaryWriter(ms);
			bw.Write( LockScreenCredit );
			bw.Write( SwipeGoal );
			bw.Write( SurveyAdjuster );
			bw.Write( RatioJALVARIAAds );
			bw.Write( RatioAOLContent );
			bw.Write( RatioAOLAds );
			bw.Write( TCVersion );
			bw.Write( PollFishTCVersion );
			bw.Write( Function );
			bw.Write( SwipesPerSwipeMinutes );
			bw.Write( SwipeMinutes );
			bw.Write( VideosPerVideoMinutes );
			bw.Write( VideoMinutes );
			bw.Write( ImpressionsPerImpressionDays);
			bw.Write( ImpressionDays);
			// BinaryWriter length-prefixes strings, so an empty string takes a single byte.
			bw.Write( AndroidClientVersion );
			bw.Write( AOLLockScreenConfig );
			bw.Write( AdaptTvConfig );
			bw.Write( RatioSponsorAds );
			bw.Write( LocationReportingModeEnabled );
			bw.Write( AdCachingEnabled );
			bw.Write( MobileDataLimitKB );
			bw.Write( MobileDataLimitMinutes );
			// VideoCredit is written last, not beside LockScreenCredit, matching where Upgrade
			// appends it for stored versions up to 8; moving it breaks older blobs.
			bw.Write( VideoCredit );

			return Crypto.Encrypt(ms.ToArray());
		}

		public void Decode( byte[] value )
		{
			// Reads in Encode's order; a blob shorter than this layout makes BinaryReader throw
			// EndOfStreamException.
			byte[] decryptedBytes = Crypto.Decrypt(value);
			MemoryStream ms = new MemoryStream(decryptedBytes);
			BinaryReader br = new BinaryReader (ms);
			LockScreenCredit = br.ReadInt32();
			SwipeGoal = br.ReadInt32();
			SurveyAdjuster = br.ReadSingle();
			RatioJALVARIAAds = br.ReadInt32();
			RatioAOLContent = br.ReadInt32();
			RatioAOLAds = br.ReadInt32();
			TCVersion = br.ReadInt32();
			PollFishTCVersion = br.ReadInt32();
			Function = br.ReadInt32();
			SwipesPerSwipeMinutes = br.ReadInt32 ();
			SwipeMinutes = br.ReadInt32 ();
			VideosPerVideoMinutes = br.ReadInt32 ();
			VideoMinutes = br.ReadInt32 ();
			ImpressionsPerImpressionDays = br.ReadInt32 ();
			ImpressionDays = br.ReadInt32 ();
			AndroidClientVersion = br.ReadString ();
			AOLLockScreenConfig = br.ReadString ();
			AdaptTvConfig = br.ReadString ();
			RatioSponsorAds = br.ReadInt32 ();
			LocationReportingModeEnabled = br.ReadBoolean();
			AdCachingEnabled = br.ReadBoolean();
			MobileDataLimitKB = br.ReadInt32();
			MobileDataLimitMinutes = br.ReadInt32();
			VideoCredit = br.ReadInt32();
		}

		public byte[] Upgrade( int userVersion, byte[] value )
		{
			byte[] decryptedBytes = Crypto.Decrypt(value);

			MemoryStream ms = new MemoryStream ();
			BinaryWriter bw = new BinaryWriter(ms);
			bw.Write(decryptedBytes);


			// v0 -> v1
			if (userVersion == 0)
			{
				// These three empty strings fill AndroidClientVersion, AOLLockScreenConfig and
				// AdaptTvConfig, one byte each.
				bw.Write(string.Empty);
				bw.Write(string.Empty);	// aol lockscreen
				bw.Write(string.Empty);	// adapttv
				userVersion = 1;
			}

			// v1-> v2
			if (userVersion == 1)
			{
				// Values come from this instance: 0, false and false from the constructor unless
				// set earlier.
				bw.Write( RatioSponsorAds );
				bw.Write( LocationReportingModeEnabled );
				bw.Write( AdCachingEnabled );

				userVersion = 2;
			}

			// v7 -> v8
			if ( userVersion <= 7 )
			{
				// Runs for any version up to 7, including 2 to 6, which skip the == checks above.
				// Trace for version 0: 3 + 6 + 8 + 4 = 21 bytes appended; version 8 gets only
				// VideoCredit's 4 bytes, and 9 or later gets none.
				bw.Write(MobileDataLimitKB);
				bw.Write(MobileDataLimitMinutes);
				userVersion = 8;
			}

			// v8 -> v9
			if ( userVersion <= 8 )
			{
				bw.Write(VideoCredit);
				userVersion = 9;
			}

			return Crypto.Encrypt(ms.ToArray());
		}

		public void Set( BririNix.Rules r )
		{
			LockScreenCredit = r.LockScreenCredit;
			SwipeGoal = r.SwipeGoal;
			VideoCredit = r.VideoCredit;
			SurveyAdjuster = r.SurveyAdjuster;
			// RatioJALVARIAAds is filled from r.RatioUSCCAds.
			RatioJALVARIAAds = r.RatioUSCCAds;
			RatioAOLContent = r.RatioAOLContent;
			RatioAOLAds = r.RatioAOLAds;
			TCVersion = r.TCVersion;
			PollFishTCVersion = r.PollFishTCVersion;
			Function = r.Function;
			SwipesPerSwipeMinutes = r.SwipesPerSwipeMinutes;
			SwipeMinutes = r.SwipeMinutes;
			VideosPerVideoMinutes = r.VideosPerVideoMinutes;
			VideoMinutes = r.VideoMinutes;
			ImpressionsPerImpressionDays = r.ImpressionsPerImpressionDays;
			ImpressionDays = r.ImpressionDays;
			AndroidClientVersion = r.AndroidClientVersion;
			AOLLockScreenConfig = r.AOLLockScreenConfig;
			AdaptTvConfig = r.AdaptTvConfig;
			RatioSponsorAds = r.RatioSponsorAds;
			LocationReportingModeEnabled = r.LocationReportingModeEnabled;
			AdCachingEnabled = r.AdCachingEnabled;
			MobileDataLimitKB = r.MobileDataLimitKB;
			MobileDataLimitMinutes = r.MobileDataLimitMinutes;
		}

		private ICrypto Crypto;
	}
}
