// Stand-in for the java.io, java.util and java.net classes the app uses, on .NET's own.
using System;

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		public File (string path)
		{
			AbsolutePath = System.IO.Path.GetFullPath (path);
		}

		public string AbsolutePath { get; private set; }
	}
}

namespace Java.Util
{
	public enum CalendarField
	{
		DayOfMonth = 5,
		HourOfDay = 11,
		Minute = 12,
		Second = 13,
	}

	// Local time, with TimeInMillis in Unix milliseconds.
	public class Calendar : Java.Lang.Object
	{
		DateTimeOffset time = DateTimeOffset.Now;

		public static Calendar Instance {
			get { return new Calendar (); }
		}

		public long TimeInMillis {
			get { return time.ToUnixTimeMilliseconds (); }
			set { time = DateTimeOffset.FromUnixTimeMilliseconds (value).ToLocalTime (); }
		}

		public void Add (CalendarField field, int amount)
		{
			switch (field) {
			case CalendarField.DayOfMonth: time = time.AddDays (amount); break;
			case CalendarField.HourOfDay: time = time.AddHours (amount); break;
			case CalendarField.Minute: time = time.AddMinutes (amount); break;
			case CalendarField.Second: time = time.AddSeconds (amount); break;
			default: time = time.AddMilliseconds (amount); break;
			}
		}
	}
}

namespace Java.Net
{
	// The app only imports this namespace.
	static class Namespace
	{
	}
}
