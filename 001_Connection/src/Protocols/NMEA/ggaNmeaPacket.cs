/*
 * Parses the UTC time of day from a GGA sentence and pairs it with today's date from the system
 * clock, then rebuilds both as a DateTime. The constructor decodes the bytes as ASCII, splits them
 * on commas and, when the field count is right, passes field 1 to Nmea.hhmmss_ss. UTCtimeValid is
 * cleared when the field count is wrong or the time does not parse; UTCtimeOffsValid is cleared
 * only when the field count is wrong.
 */
using System;
using System.Text;

namespace Connection.Protocols.NMEA
{
    public class GgaNmeaPacket : NmeaPacket
    {
        private Byte day;
        private Byte month;
        private UInt16 year;

        private Byte hour;
        private Byte min;
        private Byte sec;
        private UInt16 ms;

        private Double latitude;
        private String latitudeA;

        private Double longitude;
        private String longitudeA;

        private fixQuality fixQuality;

        public Boolean UTCtimeValid = true;
        public Boolean UTCtimeOffsValid = true;

        public GgaNmeaPacket(Byte[] data)
        {
            String str = Encoding.ASCII.GetString(data);
            String[] elements = str.Split(new Char[] { ',' });

            // Any count other than 15 leaves the time and date fields at zero.
            if (elements.Length != 15)
            {
                UTCtimeValid = false;
                UTCtimeOffsValid = false;
            }
            else
            {
                if (Nmea.hhmmss_ss(elements[1], out hour, out min, out sec, out ms) == false) UTCtimeValid = false;

                // GGA has no date field, so the date comes from the receiving machine's UTC clock.
                day = (Byte)DateTime.UtcNow.Day;
                month = (Byte)DateTime.UtcNow.Month;
                year = (UInt16)DateTime.UtcNow.Year;
            }
        }

        public DateTime GetTimeUTC()
        {
            // Example: 2024-03-15 at 10:20:30.500 goes 0001-01-01 10:20:30.5, then +2023 years,
            // then +2 months, then +14 days. If the field count was rejected, year is still zero,
            // and AddYears(-1) from year 1 throws ArgumentOutOfRangeException.
            DateTime timeUTC = new DateTime(1, 1, 1);

            timeUTC = timeUTC.AddHours(hour);
            timeUTC = timeUTC.AddMinutes(min);
            timeUTC = timeUTC.AddSeconds(sec);
            timeUTC = timeUTC.AddMilliseconds(ms);

            // The year and month are added before the day, so AddMonths and AddYears see day 1
            // and never clamp a day such as 29 February.
            timeUTC = timeUTC.AddYears(year - 1);
            timeUTC = timeUTC.AddMonths(month - 1);
            timeUTC = timeUTC.AddDays(day - 1);

            return timeUTC;
        }
    }
}
