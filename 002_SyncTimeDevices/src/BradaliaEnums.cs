/*
 * Enumerations for parity, protocol and synchronization mode; the protocol enum has a single
 * value, which Start checks when choosing the device class to create.
 */
using System.ComponentModel;

namespace SyncTimeDevices
{
    public enum BradaliaParity : byte
    {
        None,
        Odd,
        Even
    }
    public enum BradaliaProtocol : byte
    {
        [Description("МЭК 101")]
        IEC101,
    }
    public enum BradaliaSynchMode : byte
    {
        [Description("Периодически")]
        Periodic,
        [Description("В области")]
        Threshold
    }
    
}
