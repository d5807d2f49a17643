/*
 * Enumerations for serial line parity, synchronization mode and input protocol; the Description
 * attributes give the display captions for the mode and protocol values.
 */
using System.ComponentModel;

namespace SyncTimeDevices
{
    public enum BkvParity : byte
    {
        None,
        Odd,
        Even
    }

    public enum BkvSynchMode : byte
    {
        [Description("Периодически")]
        Periodic,
        [Description("В области")]
        Threshold
    }

    public enum BkvProtocol : byte
    {
        [Description("NMEA")]
        nmea,
        [Description("TSIP")]
        tsip
    }
}
