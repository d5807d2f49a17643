/*
 * Secondary-station replies for unbalanced FT1.2 mode, as the byte codes 0, 1, 8, 9, 11, 14 and
 * 15.
 */
namespace Connection.Protocols.FT12
{
    public enum UnbalancedModeFunctionCodeSecondary : byte
    {
        S2_ACK,

        S2_NACK,

        S3_UserData = 8,

        S3_NACK_RequestedDataNotAvailable,

        S3_StatusOfLinkOrAccessDemand = 11,

        LinkServiceNotFunctioning = 14,

        LinkServiceNotImplemented = 15
    }
}
