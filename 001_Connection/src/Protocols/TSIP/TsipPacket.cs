/*
 * Frames and classifies TSIP packets. A packet starts with DLE (0x10), carries a type code, ends
 * with DLE ETX (0x10 0x03), and doubles any DLE inside its data. AnalyzeStartPacket finds a
 * candidate start, and AnalyzePacket checks a buffer against the fixed length of each supported
 * type. AnalyzePacketType reruns that check and names the type only for an exact match.
 */
using System;

namespace Connection.Protocols.TSIP
{
    public enum TsipPacketType : byte
    {
        Unknown,
        GPSTimeReport,
        PrimaryTiming,
        SupplementalTiming
    }

    public class TsipPacket
    {
        /// <summary>
        /// Returns the index of the first DLE at or after index that is not followed by another
        /// DLE, or data.Length when there is none. A DLE in the last byte, or one before ETX, is
        /// also returned, and null or empty input gives 0. Pairs are not skipped: in 10 10 41 the
        /// second DLE, index 1, is returned.
        /// </summary>
        public static int AnalyzeStartPacket(Byte[] data, int index)
        {
            if (data == null) return 0;
            if (data.Length == 0) return 0;

            for (int i = index; i < data.Length; i++)
            {
                if (data[i] == 0x10)
                {
                    if (i + 1 >= data.Length) return i;
                    if (data[i + 1] != 0x10) return i;
                }
            }

            return data.Length;

        }
        

        public static PacketResult AnalyzePacket(Byte[] data)
        {

            //<DLE> <Type Code> <Data (variable bytes)>
            //<DLE> <ETX> 

            //Byte number Description
            //1	  	DLE character 
            //2	  	Type code (see Table A-1)
            //3	  	First byte of packet data
            //4+i	Data byte (n-1)
            //N-1	Last byte of packet data 
            //N	  	DLE character 
            //N+1	ETX character

            Byte kolDLE = 0;

            if (data == null) return new PacketResult(AnalyzePacketResult.None, 0);
            if (data.Length == 0) return new PacketResult(AnalyzePacketResult.None, 0);
            if (data[0] != 0x10) return new PacketResult(AnalyzePacketResult.Fail, 0);
            if (data[0] == 0x10 && data.Length < 3) return new PacketResult(AnalyzePacketResult.Part, (Byte)data.Length);
            if (data[1] == 0x10) return new PacketResult(AnalyzePacketResult.Fail, 0); 

            if (data[0] == 0x10)
            {
                // Counts doubled DLEs up to the first DLE ETX; each pair adds one byte to the
                // expected length, and its second byte is skipped. Only the bytes received so far
                // are counted, so the length reported with Part can grow as more pairs arrive.
                for (int i = 1; i < data.Length; i++)
                {
                    if (data[i] == 0x10)
                    {
                        if (i + 1 < data.Length)
                        {
                            if (data[i + 1] == 0x10)
                            {
                                kolDLE++;
                                i++;

                            }
                            else if (data[i + 1] == 0x03) break;

                        }
                    }
                }


                

                // DLE, the id, 10 data bytes, DLE and ETX make 14 bytes. With one stuffed pair,
                // kolDLE is 1 and the terminator is checked at bytes 13–14; a 15-byte buffer is
                // Full, and a 16-byte buffer is Over with length 15.
                if (data[1] == 0x41) //Type 0x41: GPS Time Report
                {
                    if (data.Length < 14 + kolDLE) return new PacketResult(AnalyzePacketResult.Part, (Byte)(14 + kolDLE));
                    
                    if (data[12 + kolDLE] != 0x10 || data[13 + kolDLE] != 0x03)  
                    {
                       return new PacketResult(AnalyzePacketResult.Fail, 0);
                    }
                    if (data.Length > 14 + kolDLE) return new PacketResult(AnalyzePacketResult.Over, (Byte)(14 + kolDLE));
                    if (data.Length == 14 + kolDLE) return new PacketResult(AnalyzePacketResult.Full, (Byte)(14 + kolDLE));

                }

                if (data[1] == 0x8F) //Type 0x8F: Primary Timing Packet
                {

                    // The AB layout is DLE, 8F, AB, 16 data bytes, DLE, ETX: 21 bytes before
                    // stuffing.
                    if (data[2] == 0xAB)
                    {

                        if (data.Length < 21 + kolDLE) return new PacketResult(AnalyzePacketResult.Part, (Byte)(21 + kolDLE));
                        
                        if (data[19 + kolDLE] != 0x10 || data[20 + kolDLE] != 0x03)  
                        {
                            return new PacketResult(AnalyzePacketResult.Fail, 0);
                        }
                        if (data.Length > 21 + kolDLE) return new PacketResult(AnalyzePacketResult.Over, (Byte)(21 + kolDLE));
                        if (data.Length == 21 + kolDLE) return new PacketResult(AnalyzePacketResult.Full, (Byte)(21 + kolDLE));

                    }
                    if (data[2] == 0xAC) //Type 0x8F-AC: Supplemental Timing Packet
                    {


                        // The 0x8F-AC packet totals 72 bytes. Any other 0x8F subcode, or any other
                        // type code, gives Fail.
                        if (data.Length < 72 + kolDLE) return new PacketResult(AnalyzePacketResult.Part, (Byte)(72 + kolDLE));

                        if (data[70 + kolDLE] != 0x10 || data[71 + kolDLE] != 0x03)  
                        {
                            return new PacketResult(AnalyzePacketResult.Fail, 0);
                        }
                        if (data.Length > 72 + kolDLE) return new PacketResult(AnalyzePacketResult.Over, (Byte)(72 + kolDLE));
                        if (data.Length == 72 + kolDLE) return new PacketResult(AnalyzePacketResult.Full, (Byte)(72 + kolDLE));

                    }

                    return new PacketResult(AnalyzePacketResult.Fail, 0);

                }

                return new PacketResult(AnalyzePacketResult.Fail, 0);
            }

            return new PacketResult(AnalyzePacketResult.Fail, 0);
        }

        /// <summary>
        /// Only a Full result gets a type, so a partial buffer, or one with trailing bytes (Over),
        /// is Unknown even when its type code is known.
        /// </summary>
        public static TsipPacketType AnalyzePacketType(Byte[] data)
        {
            PacketResult packetResult = TsipPacket.AnalyzePacket(data);
            if (packetResult.result != AnalyzePacketResult.Full) return TsipPacketType.Unknown;

            if (data[0] == 0x10)
            {
                if (data[1] == 0x41) return TsipPacketType.GPSTimeReport;

                if (data[1] == 0x8F)
                {
                    if (data[2] == 0xAB) return TsipPacketType.PrimaryTiming;
                    if (data[2] == 0xAC) return TsipPacketType.SupplementalTiming;
                }
            }
            return TsipPacketType.Unknown;
        }
    }
}
