/*
 * GGA fix quality levels: Invalid is 0, GPS fix is 1 and differential fix is 2.
 */
namespace Connection.Protocols.NMEA
{
    public enum fixQuality
    {
        Invalid,
        GPS_fix,
        DGPS_fix
    }
}
