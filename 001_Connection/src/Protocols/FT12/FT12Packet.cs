/*
 * Builds, parses and sizes FT1.2 link frames in two shapes: a five-byte fixed frame opened by 0x10
 * and a variable frame opened by 0x68. Both end in a checksum from FT1_2.ControlSum followed by
 * 0x16. The building constructors fill the public fields and assemble the raw bytes at once. The
 * byte-array constructor keeps the raw bytes and fills the fields only when the frame passes its
 * checks, resetting them through EmptyFT12Packet otherwise. AnalyzeStartPacket and AnalyzePacket
 * work on a receive buffer: they find where a frame may begin and whether the bytes from position
 * 0 hold a partial, complete or overlong frame.
 */
using System;

namespace Connection.Protocols.FT12
{
    public class FT12Packet : IPacket
    {
        private const byte VariableLengthPacketHeader = 0x68;
        private const byte FixedLengthPacketHeader = 0x10;
        private const byte EndOfPacket = 0x16;

        public byte header;
        public ControlByte controlByte;
        public byte address;
        public byte[] userData;

        private byte[] packet;

        public FT12Packet(ControlByte cb, byte addr)
        {
            header = FT12Packet.FixedLengthPacketHeader;
            controlByte = cb;
            address = addr;
            userData = new byte[0];

            // Fixed frame layout: start byte, control byte, address, checksum over the control and
            // address bytes, end byte.
            packet = new byte[5];
            packet[0] = FT12Packet.FixedLengthPacketHeader;
            packet[1] = controlByte.GetByte();
            packet[2] = address;
            packet[3] = FT1_2.ControlSum(packet, 1, 2);
            packet[4] = FT12Packet.EndOfPacket;
        }

        public FT12Packet(ControlByte cb, byte addr, byte[] data)
        {
            header = FT12Packet.VariableLengthPacketHeader;
            controlByte = cb;
            address = addr;
            userData = data;

            // The length counts the control byte, the address and the user data. Three data bytes
            // give length 5 and an 11-byte frame: 0x68, 5, 5, 0x68, control, address, three data
            // bytes, checksum at index 9, end byte at index 10.
            byte length = (byte)(data.Length + 2);

            packet = new byte[length + 6];

            packet[0] = header;
            packet[1] = length;
            packet[2] = length;
            packet[3] = header;
            packet[4] = controlByte.GetByte();
            packet[5] = address;
            data.CopyTo(packet, 6);
            // The checksum starts at the control byte and covers the length bytes, so it spans
            // control, address and every data byte.
            packet[packet.Length - 2] = FT1_2.ControlSum(packet, 4, length);
            packet[packet.Length - 1] = FT12Packet.EndOfPacket;
        }

        public FT12Packet(byte[] data)
        {
            if (data == null)
            {
                EmptyFT12Packet();
                return;
            }
            if (data.Length == 0)
            {
                EmptyFT12Packet();
                return;
            }

            // The input array is stored before any check, so GetBytes returns these bytes even
            // when validation below resets the fields.
            packet = data;

            if (data[0] == FT12Packet.FixedLengthPacketHeader)
            {
                // A fixed frame is accepted only at exactly five bytes, with the end byte in place
                // and a matching checksum. Its userData is then null rather than empty.
                if (data.Length != 5
                    || data[4] != FT12Packet.EndOfPacket
                    || data[3] != FT1_2.ControlSum(data, 1, 2))
                {
                    EmptyFT12Packet();
                    return;
                }

                header = FT12Packet.FixedLengthPacketHeader;
                controlByte = new ControlByte(data[1]);
                address = data[2];
                userData = null;
            }
            else if (data[0] == FT12Packet.VariableLengthPacketHeader)
            {
                // Both length bytes must agree and equal the frame size minus the six framing
                // bytes. For an 11-byte frame, both must be 5.
                if (data.Length < 8
                    || data[data.Length - 1] != FT12Packet.EndOfPacket
                    || data[1] != data[2]
                    || data[1] != data.Length - 6
                    || data[3] != FT12Packet.VariableLengthPacketHeader
                    || data[data.Length - 2] != FT1_2.ControlSum(data, 4, data.Length - 6))
                {
                    EmptyFT12Packet();
                    return;
                }

                header = FT12Packet.VariableLengthPacketHeader;
                controlByte = new ControlByte(data[4]);
                address = data[5];
                // Eight bytes are framing: the four header bytes, control, address, checksum and
                // end byte. The rest is user data.
                userData = new byte[data.Length - 8];
                Array.Copy(data, 6, userData, 0, userData.Length);
            }
            else
                EmptyFT12Packet();
        }

        public FT12Packet Clone()
        {
            // The parsing constructor stores the array it is given, so the clone shares the same
            // byte array as this packet.
            return new FT12Packet(this.GetBytes());
        }


        /// <summary>
        /// Clears the decoded fields but leaves the stored raw bytes unchanged.
        /// </summary>
        public void EmptyFT12Packet()
        {
            header = 0;
            controlByte = new ControlByte(false, false, false, 0);
            address = 0;
            userData = null;
        }

        public byte[] GetUserData()
        {
            // With no stored bytes this returns an empty array. Otherwise it returns userData as
            // it stands, which is null for fixed frames and for frames that failed validation.
            if (packet == null)
                return new byte[0];
            if (packet.Length == 0)
                return new byte[0];
            return userData;
        }

        public byte[] GetBytes()
        {
            return packet;
        }

        /// <summary>
        /// Returns the position of the first 0x10 or 0x68 at or after index, or data.Length when
        /// none is found. A null or empty buffer returns 0.
        /// </summary>
        public static int AnalyzeStartPacket(byte[] data, int index)
        {
            if (data == null)
                return 0;
            if (data.Length == 0)
                return 0;

            for (int i = index; i < data.Length; i++)
            {
                if (data[i] == FT12Packet.FixedLengthPacketHeader || data[i] == FT12Packet.VariableLengthPacketHeader)
                    return i;
            }
            return data.Length;
        }

        /// <summary>
        /// Checks the buffer from position 0 and reports None, Fail, Part, Over or Full together
        /// with a byte count. For Over, the count is the length of the leading frame, so a caller
        /// can split it off.
        /// </summary>
        public static PacketResult AnalyzePacket(byte[] data)
        {
            if (data == null)
                return new PacketResult(AnalyzePacketResult.None, 0);
            if (data.Length == 0)
                return new PacketResult(AnalyzePacketResult.None, 0);
            if (data[0] != FT12Packet.FixedLengthPacketHeader && data[0] != FT12Packet.VariableLengthPacketHeader)
                return new PacketResult(AnalyzePacketResult.Fail, 0);


            if (data[0] == FT12Packet.FixedLengthPacketHeader)
            {
                // Fixed frames are judged by size alone. The byte count reports how much has
                // arrived, or the five-byte frame length.
                if (data.Length < 5)
                    return new PacketResult(AnalyzePacketResult.Part, (byte)data.Length);
                if (data.Length > 5)
                    return new PacketResult(AnalyzePacketResult.Over, 5);
                if (data.Length == 5)
                    return new PacketResult(AnalyzePacketResult.Full, 5);

            }
            if (data[0] == FT12Packet.VariableLengthPacketHeader)
            {
                if (data.Length < 8)
                    return new PacketResult(AnalyzePacketResult.Part, (byte)data.Length);
                if (data[1] != data[2])
                    return new PacketResult(AnalyzePacketResult.Fail, 0);
                // A declared length of 5 with 9 bytes received is Part. With 11 bytes it is Full
                // at 11, and with 14 bytes it is Over at 11.
                if (data[1] + 6 > data.Length)
                    return new PacketResult(AnalyzePacketResult.Part, (byte)data.Length);
                // The checksum sits at position L + 4 and is tested only once the whole frame is
                // present. A mismatch fails the buffer even when extra bytes follow.
                if (data[data[1] + 4] != FT1_2.ControlSum(data, 4, data[1]))
                    return new PacketResult(AnalyzePacketResult.Fail, 0);
                if (data[1] + 6 < data.Length)
                    return new PacketResult(AnalyzePacketResult.Over, (byte)(data[1] + 6));
                if (data[1] + 6 == data.Length)
                    return new PacketResult(AnalyzePacketResult.Full, (byte)(data[1] + 6));
            }

            return new PacketResult(AnalyzePacketResult.Fail, 0);
        }
    }
}
