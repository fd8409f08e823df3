using System;
using System.Windows.Forms;

namespace ZalleDor
{
    internal static class StringFunctions
    {
        public static void CapitalForce(KeyPressEventArgs e)
        {
            e.KeyChar = Char.ToUpper(e.KeyChar);
        }

        /// <summary>
        /// True for a text that reads as a date or a time, such as 2024/06/01 or 14:32.
        /// </summary>
        public static bool CheckValidDateTime(string value)
        {
            DateTime parsed;
            return DateTime.TryParse(value, out parsed);
        }

        public static int AsciiValueSingleCharacterString(string value)
        {
            return value.Length > 0 ? value[0] : 0;
        }

        /// <summary>
        /// Hours (counting whole days in), minutes and seconds: 3725 seconds gives 1:02:05.
        /// </summary>
        public static string FormatElapsedTime(TimeSpan ts)
        {
            return ((int)ts.TotalHours).ToString() + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
        }
    }

    internal static class GetAndSetSystemTime
    {
        /// <summary>
        /// The current UTC time to the second; the log keeps UTC dates and times.
        /// </summary>
        public static DateTime GetCurrentSystemDateAndTimeFormatted()
        {
            DateTime now = DateTime.UtcNow;
            return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
        }
    }

    internal static class ApplicationPath
    {
        public static bool FileExists(string path)
        {
            return System.IO.File.Exists(path);
        }

        public static void DeleteFile(string path)
        {
            System.IO.File.Delete(path);
        }
    }
}
