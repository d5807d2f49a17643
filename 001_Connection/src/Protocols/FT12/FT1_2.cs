/*
 * FT1.2 framing over a serial connection service that the protocol creates itself. It builds
 * outgoing packets whose control byte follows on from the previous packet's, and leaves start
 * search and packet checking to FT12Packet's static methods. At this level, received packets and
 * Stop do nothing.
 */
using Connection.ConnectionServices;

namespace Connection.Protocols.FT12
{
    public class FT1_2 : Protocol
    {
        /// <summary>
        /// Protected, so only a subclass can create it; each instance gets its own new serial
        /// service, configured later through SetConnectionSettings.
        /// </summary>
        protected FT1_2():base(new SerialConnectionService())
        {
        }

        #region GetPacket

        public FT12Packet GetPacket(FT12Packet lastFT12Packet, byte functionCode, byte address, byte[] data)
        {
            ControlByte controlByte;

            // With no previous packet, the sequence starts from a fresh control byte.
            if (lastFT12Packet == null)
                controlByte = new ControlByte(true, functionCode);
            else
                controlByte = GetNextControlByte(lastFT12Packet.controlByte, functionCode);

            return new FT12Packet(controlByte, address, data);
        }

        public FT12Packet GetPacket(FT12Packet lastFT12Packet, byte functionCode, byte address)
        {
            ControlByte controlByte;

            if (lastFT12Packet == null)
                controlByte = new ControlByte(true, functionCode);
            else
                controlByte = GetNextControlByte(lastFT12Packet.controlByte, functionCode);

            return new FT12Packet(controlByte, address);

        }

        #endregion

        public override int FindStartPacket(byte[] data, int index)
        {
            return FT12Packet.AnalyzeStartPacket(data, index);
        }

        public override PacketResult AnalyzePacket(byte[] data)
        {
            return FT12Packet.AnalyzePacket(data);
        }

        public ControlByte GetNextControlByte(ControlByte lastControlByte, byte functionCode)
        {
            var controlByte = new ControlByte(true, functionCode);

            if (lastControlByte == null)
                return new ControlByte(true, functionCode);

            // When the candidate built from the function code has FCV clear, FCB is not carried
            // over and a fresh control byte is returned.
            if (!controlByte.FCV)   // FCV == 0
                return new ControlByte(true, functionCode);

            // FCB toggles from the previous byte when that byte had FCV set; otherwise the
            // candidate's FCB is kept. Example: a previous byte with FCV true and FCB false gives
            // FCB true.
            return new ControlByte(controlByte.PRM, lastControlByte.FCV ? !lastControlByte.FCB : controlByte.FCB, controlByte.FCV, functionCode);
        }

        protected override void PacketReceived(byte[] data)
        {
        }

        public override void Stop()
        {
        }

        /// <summary>
        /// Sum of the bytes modulo 256. Example: 0x80 and 0x90 sum to 0x110, which is returned as
        /// 0x10; the ushort accumulator can wrap, but its low byte stays correct.
        /// </summary>
        public static byte ControlSum(byte[] data, int startIndex, int length)
        {
            ushort v = 0;
            for (int i = startIndex; i < startIndex + length; i++)
            {
                v += data[i];
            }
            return (byte)v;
        }
    }
}
