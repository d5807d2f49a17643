/*
 * Packs and unpacks the FT1.2 link control byte. PRM sits in bit 6, FCB in bit 5, FCV in bit 4,
 * and the function code in the low four bits. FT12Packet writes frames with GetByte and reads
 * received frames through the byte constructor, so both directions share this layout.
 */
using System;

namespace Connection.Protocols.FT12
{
    public class ControlByte
    {
        public bool PRM;
        public bool FCB;
        public bool FCV;
        public byte FunctionCode;

        public ControlByte()
        {
            PRM = false;
            FCB = false;
            FCV = false;
            FunctionCode = 0;
        }

        public ControlByte(bool prm, byte functionCode)
        {
            PRM = prm;
            // FCB and FCV are both set only for the three listed primary function codes; every
            // other code leaves both flags false.
            if (functionCode == (byte)UnbalancedModeFunctionCodePrimary.S2_UserData
                || functionCode == (byte)UnbalancedModeFunctionCodePrimary.S3_RequestUserDataClass1
                || functionCode == (byte)UnbalancedModeFunctionCodePrimary.S3_RequestUserDataClass2)
            {
                FCB = true;
                FCV = true;
            }
            else
            {
                FCB = false;
                FCV = false;
            }
            FunctionCode = functionCode;
        }

        public ControlByte(bool prm, bool fcb, bool fcv, byte functionCode)
        {
            PRM = prm;
            FCB = fcb;
            FCV = fcv;
            FunctionCode = functionCode;
        }

        public ControlByte(byte controlByte)
        {
            PRM = Convert.ToBoolean(controlByte >> 6 & 0x01);
            FCB = Convert.ToBoolean(controlByte >> 5 & 0x01);
            FCV = Convert.ToBoolean(controlByte >> 4 & 0x01);
            // Bit 7 is dropped by the shifts and masks. For example, 0x63 gives PRM true, FCB
            // true, FCV false and function code 3.
            FunctionCode = Convert.ToByte(controlByte & 0x0F);
        }

        public byte GetByte()
        {
            byte result = 0x00;

            // Rebuilds the byte from the same bit positions the byte constructor reads, so PRM,
            // FCB, FCV and code 3 give 0x40 + 0x20 + 0x03 = 0x63.
            result += (byte)((this.PRM ? 1 : 0) << 6);
            result += (byte)((this.FCB ? 1 : 0) << 5);
            result += (byte)((this.FCV ? 1 : 0) << 4);
            result += this.FunctionCode;

            return result;
        }
    }
}
