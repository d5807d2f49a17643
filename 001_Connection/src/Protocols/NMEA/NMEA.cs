/*
 * Reads NMEA sentences from a serial line and turns time-bearing ones into TimeSynch events.
 * FindStartPacket skips ahead to the next '$', and AnalyzePacket reports whether the buffer holds
 * a partial, complete or over-long "$GP" sentence with a valid checksum. PacketReceived chooses
 * the sentence type from the first comma field, decodes ZDA or GGA time and adds the serial
 * receive delay for the sentence length. The static helpers on Nmea parse the fixed-width numeric
 * fields the packet classes need.
 */
using System;
using System.Text;
using Connection.Protocols.ProtocolEventArgs;
using Connection.ConnectionServices;

namespace Connection.Protocols.NMEA
{
    public class Nmea : Protocol
    {
        public event EventHandler<TimeEventArgs> TimeSynch;

        /// <summary>
        /// The service is a SerialConnectionService, which PacketReceived depends on when it casts
        /// connectionService to get the receive delay.
        /// </summary>
        public Nmea() : base(new SerialConnectionService())
        {

        }

        #region Overrides
        public override PacketResult AnalyzePacket(byte[] data)
        {
            return NmeaPacket.AnalyzePacket(data);
        }

        public override int FindStartPacket(byte[] data, int index)
        {
            return NmeaPacket.AnalyzeStartPacket(data, index);
        }

        public override void Stop()
        {
        }

        protected override void PacketReceived(byte[] data)
        {
            switch (NmeaPacket.AnalyzePacketType(data))
            {
                case NmeaPacketType.ZDA:
                    ZdaNmeaPacket zda = new ZdaNmeaPacket(data);
                    if (!zda.UTCtimeValid)
                        return;

                    DateTime t = zda.GetTimeUTC();
                    // DelayReceive is given the sentence length cast to byte, and its result is
                    // added in milliseconds; AnalyzePacket never reports a complete sentence
                    // longer than 82 bytes, so the cast keeps the length.
                    t = t.AddMilliseconds(((SerialConnectionService)connectionService).DelayReceive((byte)data.Length));
                    
                    if (TimeSynch != null)
                        TimeSynch(null, new TimeEventArgs(t, null));
                    
                    break;
                
                case NmeaPacketType.GGA:
                    GgaNmeaPacket gga = new GgaNmeaPacket(data);
                    if (!gga.UTCtimeValid)
                        return;

                    t = gga.GetTimeUTC();
                    t = t.AddMilliseconds(((SerialConnectionService)connectionService).DelayReceive((byte)data.Length));

                    if (TimeSynch != null)
                        TimeSynch(null, new TimeEventArgs(t, null));

                    break;

                // RMC is recognised by AnalyzePacketType but, like Unknown, raises nothing here.
                case NmeaPacketType.Unknown:

                    break;
            }
        }
        #endregion

        /// <summary>
        /// Parses "hhmmss" with an optional ".fraction". The fraction is a decimal part of a
        /// second, so ".5" gives 500 ms and ".25" gives 250 ms.
        /// </summary>
        public static bool hhmmss_ss(string str, out byte hh, out byte mm, out byte ss, out UInt16 ms)
        {
            // All outputs are zeroed first, so a failed parse leaves zeros. The whole-second part
            // must be exactly six characters, and a fraction longer than three digits is cut
            // short: ".1234" gives 123 ms.
            hh = 0;
            mm = 0;
            ss = 0;
            ms = 0;
            string[] str2;
            if (str.Length == 0)
                return false;
            str2 = str.Split('.');
            if (str2.Length < 1)
                return false;
            if (str2[0].Length != 6)
                return false;
            if (!Byte.TryParse(str2[0].Substring(0, 2), out hh))
                return false;
            if (!Byte.TryParse(str2[0].Substring(2, 2), out mm))
                return false;
            if (!Byte.TryParse(str2[0].Substring(4, 2), out ss))
                return false;
            if (str2.Length > 1)
            {
                if (!UInt16.TryParse(str2[1].PadRight(3, '0').Substring(0, 3), out ms))
                    return false;
            }
            return true;
        }

        public static bool xx(string str, out Byte xx)
        {
            // Accepts exactly two characters that Byte.TryParse reads, so "07" gives 7 and an
            // empty NMEA field fails.
            xx = 0;
            if (str.Length != 2)
                return false;
            if (!Byte.TryParse(str, out xx))
                return false;
            return true;
        }

        public static bool xxxx(string str, out UInt16 xxxx)
        {
            // Same rule with four characters, used for the ZDA year.
            xxxx = 0;
            if (str.Length != 4)
                return false;
            if (!UInt16.TryParse(str, out xxxx))
                return false;
            return true;
        }
    }

    public class NmeaPacket
    {
        /// <summary>
        /// Only the first 82 characters of a buffer are examined.
        /// </summary>
        private const int maxPacketLength = 82;

        public static int AnalyzeStartPacket(byte[] data, int index)
        {
            // Returns the absolute index of the next '$' at or after index, or data.Length when
            // there is none; a null or empty buffer gives 0.
            if (data == null)
                return 0;
            if (data.Length == 0)
                return 0;

            string str = Encoding.ASCII.GetString(data, index, data.Length - index);
            int startIndex = str.IndexOf("$");
            if (startIndex < 0)
            {
                return data.Length;
            }
            return startIndex + index;
        }

        /// <summary>
        /// Part with the count seen so far means more bytes are needed, and Fail with 0 rejects the
        /// buffer. Full and Over carry the sentence length, with Over meaning bytes follow it. The
        /// length is the text before '*' plus 5 for the star, two hex digits, CR and LF.
        /// </summary>
        public static PacketResult AnalyzePacket(byte[] data)
        {
            if (data == null)
                return new PacketResult(AnalyzePacketResult.None, 0);
            if (data.Length == 0)
                return new PacketResult(AnalyzePacketResult.None, 0);

            string str = Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, maxPacketLength));
            if (str[0] != '$')
            {
                return new PacketResult(AnalyzePacketResult.Fail, 0);
            }

            if (str.Length < 3)
                return new PacketResult(AnalyzePacketResult.Part, (byte)str.Length);

            if (str.IndexOf("$GP") != 0)
            {
                return new PacketResult(AnalyzePacketResult.Fail, 0);
            }

            int starIndex = str.IndexOf('*');
            // With no '*' yet, the sentence is awaited while it is under 82 characters; at the
            // limit it fails.
            if (starIndex < 0)
            {
                if (str.Length < maxPacketLength)
                    return new PacketResult(AnalyzePacketResult.Part, (byte)str.Length);
                return new PacketResult(AnalyzePacketResult.Fail, 0);
            }

            string[] strings = str.Split(new char[] { '*' });
            // After the first '*', four characters are needed: two hex digits, CR and LF.
            if (strings[1].Length < 4)
            {
                if (str.Length < maxPacketLength)
                    return new PacketResult(AnalyzePacketResult.Part, (byte)(strings[0].Length + strings[1].Length));
                return new PacketResult(AnalyzePacketResult.Fail, 0);
            }

            if (strings[1][2] != '\r' || strings[1][3] != '\n')
            {
                return new PacketResult(AnalyzePacketResult.Fail, 0);
            }

            Byte sum = 0;
            if(!Byte.TryParse(strings[1].Substring(0,2), System.Globalization.NumberStyles.HexNumber, null,out sum))
            {
                return new PacketResult(AnalyzePacketResult.Fail, 0);
            }
            if (!CheckSum(strings[0], sum))
            {
                return new PacketResult(AnalyzePacketResult.Fail, 0);
            }

            // Exactly four characters after '*' make a complete sentence; extra characters or a
            // further '*' mean another sentence has begun, reported as Over with this sentence's
            // length.
            if (strings.Length == 2)
            { 
                if (strings[1].Length > 4) 
                    return new PacketResult(AnalyzePacketResult.Over, (byte)(strings[0].Length + 5));
                if (strings[1].Length == 4) 
                    return new PacketResult(AnalyzePacketResult.Full, (byte)(strings[0].Length + 5));
            }
            if (strings.Length > 2) 
                return new PacketResult(AnalyzePacketResult.Over, (byte)(strings[0].Length + 5));
           
            return new PacketResult(AnalyzePacketResult.Fail, 0);
        }

        public static NmeaPacketType AnalyzePacketType(byte[] data)
        {
            // AnalyzePacket is run again so that only a complete, checksum-valid buffer gets a
            // type.
            PacketResult pr = AnalyzePacket(data);
            if (pr.result != AnalyzePacketResult.Full)
            {
                return NmeaPacketType.Unknown;
            }

            string str = Encoding.ASCII.GetString(data);

            string[] strings = str.Split(',');

            if (strings[0] == "$GPZDA")
                return NmeaPacketType.ZDA;

            if (strings[0] == "$GPGGA")
                return NmeaPacketType.GGA;

            if (strings[0] == "$GPRMC")
                return NmeaPacketType.RMC;

            return NmeaPacketType.Unknown;
        }


        
        private static bool CheckSum(string str, Byte sum)
        {
            // XORs every character after the leading '$' up to the '*': "$AB" gives 0x41 ^ 0x42 =
            // 0x03, which must equal the hex value after '*'.
            int cs = System.Convert.ToByte(str[1]);
            for (int i = 2; i < str.Length; i++)
                cs ^= System.Convert.ToByte(str[i]);
            if (cs == sum)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Holds the fields of a ZDA sentence. Bad time or date fields clear UTCtimeValid and bad
    /// local-offset fields clear UTCtimeOffsValid, so either can be valid without the other.
    /// </summary>
    public class ZdaNmeaPacket : NmeaPacket
    {
        Byte hour;
        Byte min;
        Byte sec;
        UInt16 ms;
        Byte day;
        Byte month;
        UInt16 year;
        Byte UTC_offs_hour;
        Byte UTC_offs_min;
        public bool UTCtimeValid = true;
        public bool UTCtimeOffsValid = true;

        public ZdaNmeaPacket(byte[] data)
        {
            string str = Encoding.ASCII.GetString(data);
            string[] strs = str.Split(new char[] {','});
            // Expects the name, time, day, month, year and offset hours and minutes; any other
            // field count marks both flags invalid and leaves every value at 0.
            if (strs.Length != 7)
            {
                UTCtimeValid = false;
                UTCtimeOffsValid = false;
                return;
            }
            if(!Nmea.hhmmss_ss(strs[1], out hour, out min, out sec, out ms))
            {
                UTCtimeValid = false;
            }
            if (!Nmea.xx(strs[2], out day) || day == 0)
            {
                UTCtimeValid = false;
            }
            if (!Nmea.xx(strs[3], out month) || month == 0)
            {
                UTCtimeValid = false;
            }
            if (!Nmea.xxxx(strs[4], out year) || year == 0)
            {
                UTCtimeValid = false;
            }
            if (!Nmea.xx(strs[5], out UTC_offs_hour))
            {
                UTCtimeOffsValid = false;
            }
            // The "*hh" checksum suffix is cut off before the offset minutes are parsed.
            if (!Nmea.xx(strs[6].Split(new char[] { '*' })[0], out UTC_offs_min))
            {
                UTCtimeOffsValid = false;
            }
        }

        /// <summary>
        /// Builds the date by adding each field to year 1, so a day past the month's end rolls over
        /// instead of throwing; zero date fields were already marked invalid. Local offset fields
        /// are ignored.
        /// </summary>
        public DateTime GetTimeUTC()
        {
            // With month 2 and day 30 in a leap year, the month step lands on the first of
            // February and adding 29 days gives the first of March; the time of day added first
            // survives the date steps.
            DateTime t = new DateTime(1,1,1);
            t = t.AddHours(hour);
            t = t.AddMinutes(min);
            t = t.AddSeconds(sec);
            t = t.AddMilliseconds(ms);
            t = t.AddYears(year-1);
            t = t.AddMonths(month-1);
            t = t.AddDays(day-1);

            return t;
        }
    }
}
