/*
 * Decodes a TSIP 0x8F-AB primary timing packet. After DLE unstuffing, TsipStatic reads the time of
 * week, week number and UTC offset, and TTiming_flag splits the flag byte into bits. Single bytes
 * give the calendar date and time, and GetTimeUTC turns them into a DateTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.TSIP
{
    /// <summary>
    /// Unpacks bits 0–4 of the timing flag byte; only bit 2, time_not_Set, is public, and Tsip
    /// drops the packet when it is set.
    /// </summary>
    public class TTiming_flag
    {
        private bool UTCgps_time; //0 bit 
        private bool UTCgps_pps;  //1 bit
        public bool time_not_Set;  //2 bit 
        private bool noUTCinfo; //3 bit
        private bool time_from_USERgps; //4 bit

        public TTiming_flag(byte flag)
        {
            UTCgps_time = Convert.ToBoolean(flag & 1);
            UTCgps_pps = Convert.ToBoolean((flag >> 1) & 1);
            time_not_Set = Convert.ToBoolean((flag >> 2) & 1);
            noUTCinfo = Convert.ToBoolean((flag >> 3) & 1);
            time_from_USERgps = Convert.ToBoolean((flag >> 4) & 1);
            
        }


    }


    public class PrimaryTimingTsipPacket : TsipPacket
    {
        private UInt32 time_of_week;
        private UInt16 week_number;
        private Int16 UTC_offset;
        public TTiming_flag Timing_flag;

        private Byte sec;
        private Byte min;
        private Byte hour;
        private Byte day_of_month;
        private Byte month;
        private UInt16 year;
        public PrimaryTimingTsipPacket(Byte[] data)
        {
            List<Byte> unstuffed = new List<Byte>();

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == 0x10)
                {
                    if (i + 1 < data.Length)
                    {
                        if (data[i + 1] == 0x10) i++;
                    }
                }
                unstuffed.Add(data[i]);
            }

            data = unstuffed.ToArray();


            // Byte 0 is DLE and bytes 1–2 are 8F AB, so the big-endian fields end at bytes 6, 8
            // and 10, and the year ends at byte 18; TsipStatic takes the index of a field's last
            // byte.
            time_of_week = TsipStatic.GetUint(data, 6);
            week_number = TsipStatic.GetUshort(data, 8);
            UTC_offset = TsipStatic.GetShort(data, 10);

            Timing_flag = new TTiming_flag(data[11]);

            sec = data[12];
            min = data[13];
            hour = data[14];
            day_of_month = data[15];
            month = data[16];
            year = TsipStatic.GetUshort(data, 18);
        }

        public DateTime GetTimeUTC()
        {
            DateTime timeUTC;
            
            timeUTC = new DateTime();
            // Builds the time from year 1, adding one-based year, month and day as offsets. The
            // day is added after the month so that no day is clamped.
            timeUTC = timeUTC.AddYears(year - 1);
            timeUTC = timeUTC.AddMonths(month - 1);

            // Example: year 2024, month 2, day 29 and 12:30:15 give 2024-01-01, then 2024-02-01,
            // then +28 days and the time of day, reaching 2024-02-29 12:30:15.
            timeUTC = timeUTC.Add(new TimeSpan(day_of_month - 1, hour, min, sec));

            return timeUTC;
        }
    }
}
