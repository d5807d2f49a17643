/*
 * Primary-station link function codes for unbalanced FT1.2 mode; a member without a value takes
 * the previous value plus one, giving 0, 1, 3, 4, 8, 9, 10 and 11.
 */
namespace Connection.Protocols.FT12
{
    public enum UnbalancedModeFunctionCodePrimary : byte
    {
        S2_ResetRemoteLink,

        S2_ResetUserProcess,

        S2_UserData = 3,

        S1_UserData,

        S3_RequestStatusOfLink = 8,

        S3_ResetRemoteLink,

        S3_RequestUserDataClass1,

        S3_RequestUserDataClass2
    }
}
