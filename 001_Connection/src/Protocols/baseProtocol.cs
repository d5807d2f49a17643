/*
 * Shared protocol types: the outcome of checking a buffer for a packet, paired with a byte length
 * in PacketResult; a protocol exception; and ProtocolBase, which holds per-request buffers and
 * state that Reset clears.
 */
using System;

using Connection.ConnectionServices;

namespace Connection.Protocols
{
    public enum AnalyzePacketResult
    {
        None,
        Part,
        Full,
        Over,
        Fail,
        Exception
    }

    public class PacketResult
    {
        public AnalyzePacketResult result;
        /// <summary>
        /// Being a Byte, the length can only hold 0–255.
        /// </summary>
        public Byte length;
        public PacketResult(AnalyzePacketResult PacketResult, Byte PacketLength)
        {
            result = PacketResult;
            length = PacketLength;
        }


    }

    public class ProtocolException : Exception
    {
        public ProtocolException() { }
        public ProtocolException(string message) : base(message) { }
    }

    public abstract class ProtocolBase
    {
        public virtual bool CrcCheck { get; protected set; }
        public virtual Byte[] Data { get; protected set; }

        protected int ReceivedLength;
        protected int ResponseLength;

        protected Byte[] Buffer;
        protected Byte[] Response;

        protected Byte[] Request;

        public virtual void OnRequest(Byte[] request)
        {
            // Reset runs first because it also nulls Request; in the other order the new request
            // would be lost.
            Reset();
            Request = request;
        }
        public void Reset()
        {
            Request = null;
            Buffer = null;
            Response = null;
            ResponseLength = 0;
            ReceivedLength = 0;
            CrcCheck = false;
            Data = null;
        }
        public abstract AnalyzePacketResult GetPacket(Byte[] data);
    }
}
