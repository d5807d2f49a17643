/*
 * Contract for a packet that can serialize itself to bytes.
 */
using System;

namespace Connection.Protocols
{
    public interface IPacket
    {
        Byte[] GetBytes();
    }
}
