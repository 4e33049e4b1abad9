// Utils.Caesar is a stand-in: it hands its text back unshifted (the app's encoded strings stay encoded).
using System;
using System.Globalization;

namespace ObdeTec
{
    /// <summary>
    /// Shared helpers for time, money and text. Dates are UTC; earnings cycles are whole months
    /// counted from the sign-up date, as the service counts them.
    /// </summary>
    public static class Utils
    {
        public static DateTime TimeNow()
        {
            return DateTime.UtcNow;
        }

        /// <summary>
        /// Cents as dollars with two decimals, e.g. 150 gives "$1.50".
        /// </summary>
        public static string GetStringFromAmount(int cents)
        {
            return string.Format(CultureInfo.InvariantCulture, "${0:0.00}", cents / 100.0);
        }

        /// <summary>
        /// As GetStringFromAmount, but whole dollars drop the cents, e.g. 200 gives "$2".
        /// </summary>
        public static string GetStringFromAmountNoZero(int cents)
        {
            if (cents % 100 == 0)
            {
                return "$" + (cents / 100).ToString(CultureInfo.InvariantCulture);
            }
            return GetStringFromAmount(cents);
        }

        /// <summary>
        /// Whole months from the sign-up date to the given cycle end.
        /// </summary>
        static int CyclesSince(DateTime signUpStart, DateTime earningsEnd)
        {
            return (earningsEnd.Year - signUpStart.Year) * 12 + earningsEnd.Month - signUpStart.Month;
        }

        /// <summary>
        /// Start of the cycle that ends at earningsEnd: one month earlier, but never before the
        /// sign-up date, so the first cycle starts at sign-up.
        /// </summary>
        public static DateTime GetStartEarningDate(DateTime signUpStart, DateTime earningsEnd)
        {
            DateTime start = signUpStart.AddMonths(CyclesSince(signUpStart, earningsEnd) - 1);
            return start < signUpStart ? signUpStart : start;
        }

        /// <summary>
        /// End of the cycle after the one that ends at earningsEnd.
        /// </summary>
        public static DateTime GetEarningsEndDate(DateTime signUpStart, DateTime earningsEnd)
        {
            return signUpStart.AddMonths(Math.Max(CyclesSince(signUpStart, earningsEnd), 0) + 1);
        }

        /// <summary>
        /// True when count keeps up with goal spread evenly over start..end, e.g. a goal of 100
        /// halfway through the cycle needs 50.
        /// </summary>
        public static bool IsOnPace(int goal, int count, DateTime start, DateTime end, DateTime now)
        {
            if (now >= end || end <= start)
            {
                return count >= goal;
            }
            double elapsed = Math.Max((now - start).TotalSeconds, 0) / (end - start).TotalSeconds;
            return count >= goal * elapsed;
        }

        /// <summary>
        /// True until hours have passed since dt.
        /// </summary>
        public static bool IsWithinHours(DateTime dt, int hours)
        {
            return TimeNow() <= dt.AddHours(hours);
        }

        public static string GetShortDate(DateTime dt)
        {
            return dt.ToString("MMM d", CultureInfo.InvariantCulture);
        }

        public static string GetShortDateLongMonth(DateTime dt)
        {
            return dt.ToString("MMMM d", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Card type as the service sends it ("visa") with a capital first letter ("Visa").
        /// </summary>
        public static string FormatCardName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }
            return name.Substring(0, 1).ToUpperInvariant() + name.Substring(1);
        }

        public static string ToTitleCase(string value)
        {
            return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(value);
        }

        /// <summary>
        /// Age in whole years on today's date.
        /// </summary>
        public static int CalculateAge(DateTime dateOfBirth)
        {
            DateTime today = DateTime.Today;
            int age = today.Year - dateOfBirth.Year;
            if (dateOfBirth.Date > today.AddYears(-age))
            {
                age--;
            }
            return age;
        }

        public static double Clamp(double value, double min, double max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        /// <summary>
        /// The password that keeps one phone number's local data apart from another's.
        /// </summary>
        public static string Password(long phoneNumber)
        {
            return phoneNumber.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Stand-in: the encoded strings of the app stay encoded here, so the text is handed back
        /// unshifted.
        /// </summary>
        public static string Caesar(string text, int shift)
        {
            return text;
        }
    }
}
