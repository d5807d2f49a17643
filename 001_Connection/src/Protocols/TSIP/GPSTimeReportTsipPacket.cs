/*
 * Decodes a TSIP 0x41 GPS time report. It removes DLE stuffing, reads the big-endian time of week,
 * week number and UTC offset, and converts them into a UTC DateTime counted from the GPS epoch.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.TSIP
{
    public class GPSTimeReportTsipPacket: TsipPacket
    {
        private double time_of_week;
        private Int16 week_number;
        private double UTC_offset;

        public bool quality = false;
        public GPSTimeReportTsipPacket(Byte[] data)
        {
            List<Byte> unstuffed = new List<Byte>();

            // Each doubled 0x10 collapses to one byte, so 10 41 10 10 05 becomes 10 41 10 05 and
            // the fixed offsets below line up.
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
                        
            // The fields sit at bytes 2–5, 6–7 and 8–11; reversing them turns TSIP's big-endian
            // order into the little-endian order BitConverter reads on common hosts.
            time_of_week = BitConverter.ToSingle(data.Skip(2).Take(4).Reverse().ToArray(), 0);

            week_number = BitConverter.ToInt16(data.Skip(6).Take(2).Reverse().ToArray(), 0);

            UTC_offset = BitConverter.ToSingle(data.Skip(8).Take(4).Reverse().ToArray(), 0);

            //Качественная синхронизация.
            if (time_of_week >= 0) quality = true;

        }

        public DateTime GetTimeUTC()
        {

            DateTime timeUTC = new DateTime(1980, 1, 6);
            // Example: week 2300, time of week 100000 and offset 18 give 1,391,040,000 + 100000 −
            // 18 seconds after 1980-01-06.
            timeUTC = timeUTC.AddSeconds(time_of_week + week_number*60*60*24*7 - UTC_offset);
            return timeUTC;

        }

    }
}
