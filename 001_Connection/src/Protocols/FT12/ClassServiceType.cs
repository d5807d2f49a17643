/*
 * FT1.2 service classes as byte values; all three members equal 0x01.
 */
namespace Connection.Protocols.FT12
{
    public enum ClassServiceType: byte
    {
        S1 = 0x01,
        S2 = 0x01,
        S3 = 0x01,
    }
}
