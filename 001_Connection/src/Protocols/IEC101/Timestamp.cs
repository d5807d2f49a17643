/*
 * Converts between DateTime and the seven-byte timestamp carried in ASDU data. GetBytes packs
 * milliseconds-in-minute, minute, hour, day with weekday, month and a two-digit year. FromBinary
 * reverses that and produces a UTC DateTime, or the default DateTime when the input is too short
 * or a field is out of range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.IEC101
{
    public class Timestamp
    {
        #region Fields
        private DateTime _dateTime;
        #endregion

        #region Properties
        public DateTime DateTime { get { return _dateTime; } }
        #endregion


        #region Constructors
        public Timestamp(DateTime value)
        {
            _dateTime = value;
        }
        /// <summary>
        /// Constructor.
        /// Wraps an array to be processed as a '7 byte' time stamp.
        /// </summary>
        public Timestamp(byte[] value, int index)
        {
            FromBinary(value, index);
        }
        #endregion

        #region Methods
        public byte[] GetBytes()
        {
            byte[] timestamp = new byte[7];
            // For 12:34:56.789, msecs = 789 + 56 × 1000 = 56789, written into bytes 0 and 1 in
            // BitConverter's platform byte order.
            UInt16 msecs = (UInt16)(_dateTime.Millisecond + 1000 * _dateTime.Second);
            Byte minute = (Byte)_dateTime.Minute;
            Byte hour = (Byte)_dateTime.Hour;
            // The day of the week sits in the top three bits (Sunday 0): Wednesday the 15th gives
            // 3 << 5 | 15 = 111.
            Byte dayOfMonth = (Byte)((int)_dateTime.DayOfWeek << 5 | _dateTime.Day);
            Byte monthOfYear = (Byte)_dateTime.Month;
            // For example, 2024 % 1000 gives 24; FromBinary adds 2000 back.
            Byte year = (Byte)(_dateTime.Year % 1000);

            BitConverter.GetBytes(msecs).CopyTo(timestamp, 0);
            timestamp[2] = minute;
            timestamp[3] = hour;
            timestamp[4] = dayOfMonth;
            timestamp[5] = monthOfYear;
            timestamp[6] = year;

            return timestamp;
        }

        /// <summary>
        /// Decodes a binary CP56Time2a to this instance.
        /// </summary>
        public void FromBinary(byte[] value, int index)
        {
            _dateTime = new DateTime();
            // Seven bytes are needed from index; for example, a 10-byte array accepts an index of
            // at most 3.
            if (value == null || index < 0 || index > value.Length - 7)
                return;

            int msecs = BitConverter.ToUInt16(value, index);
            int milliseconds = msecs % 1000;
            int seconds = (msecs - milliseconds) / 1000;
            index += 2; //Сдвиг индекса на использованную величину
            int minute = value[index++];
            // Only the low five bits count as the hour, capped at 23; day also drops its weekday
            // bits, while minute and month are taken whole and checked below.
            int hour = Math.Min(23, value[index++] & 0x1F); //Применение коейфициента и сдвиг индекса на использованную величину
            int day = value[index++] & 0x1F;
            int month = value[index++];
            int year = value[index++] + 2000;

            if (seconds > 59 || minute > 59 || month < 1 || month > 12
                || day < 1 || day > DateTime.DaysInMonth(year, month))
                return;

            _dateTime = new DateTime(year, month, day, hour, minute, seconds, milliseconds, DateTimeKind.Utc);
        }
        #endregion
    }
}
