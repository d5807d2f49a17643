/*
 * Sets the Windows clock through kernel32 SetSystemTime by copying a DateTime field by field into
 * the native SYSTEMTIME layout. SetTime returns the call's success flag.
 */
using System;
using System.Runtime.InteropServices;

namespace SyncTimeDevices
{
    public class SystemTime
    {
        /// <summary>
        /// The field order and the ushort sizes follow the native SYSTEMTIME structure, which the
        /// marshaller copies in sequence.
        /// </summary>
        struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        [DllImport("kernel32", SetLastError = true)]
        static extern bool GetSystemTime(out SYSTEMTIME systemTime);


        [DllImport("kernel32", SetLastError = true)]
        static extern bool SetSystemTime(ref SYSTEMTIME systemTime);

        /// <summary>
        /// SetSystemTime reads the fields as UTC, and the DateTime is used as given, with no
        /// conversion based on its Kind.
        /// </summary>
        public static bool SetTime(DateTime time)
        {
            SYSTEMTIME systemtime=new SYSTEMTIME();
            systemtime.wYear = (ushort)time.Year;
            systemtime.wMonth = (ushort)time.Month;
            // DayOfWeek numbers Sunday as 0, the same as the native field.
            systemtime.wDayOfWeek = (ushort)time.DayOfWeek;
            systemtime.wDay = (ushort)time.Day;
            systemtime.wHour = (ushort)time.Hour;
            systemtime.wMinute = (ushort)time.Minute;
            systemtime.wSecond = (ushort)time.Second;
            systemtime.wMilliseconds = (ushort)time.Millisecond;
            return SetSystemTime(ref systemtime);
        }
    }
}
