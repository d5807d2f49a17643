/*
 * NMEA sentence types stored as bytes; Unknown is zero, the enum default, and the rest are
 * numbered from one in the order declared.
 */
namespace Connection.Protocols.NMEA
{
    public enum NmeaPacketType: byte
    {
        Unknown,
        AAM,
        ALM,
        АPA,
        APB,
        BOD,
        DTM,
        GGA,
        GLL,
        GSA,
        GSV,
        MSK,
        MSS,
        RMA,
        RMB,
        RMC,
        RTE,
        WCV,
        WPL,
        XTC,
        XTE,
        ZTG,
        ZDA
    }
}
