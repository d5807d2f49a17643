/*
 * Reads big-endian integers where index names the last, least significant byte, and each earlier
 * byte weighs 256 times more. For example, GetUshort with bytes 07 D0 at indices 7–8 gives 208 +
 * 7×256 = 2000. GetFloat instead reads four bytes starting at index, in BitConverter's order.
 */
using System;

namespace Connection.Protocols.TSIP
{
    public static class TsipStatic
    {
        public static Int16 GetShort(Byte[] data, Byte index)
        {
            return (Int16)(data[index--] + (data[index--] * 256));
        }
        public static UInt16 GetUshort(Byte[] data, Byte index)
        {
            return (UInt16)(data[index--] + (data[index--] * 256));
        }
        public static UInt32 GetUint(Byte[] data, Byte index)
        {
            return (UInt32)(data[index--] + (data[index--] * 256) + (data[index--] * 65536) + (data[index--] * 16777216));
        }
        public static Int32 GetInt(Byte[] data, Byte index)
        {
            return (Int32)(data[index--] + (data[index--] * 256) + (data[index--] * 65536) + (data[index--] * 16777216));
        }
        public static float GetFloat(Byte[] data, Byte index)
        {
            return BitConverter.ToSingle(data, index);
        }
    }
}
