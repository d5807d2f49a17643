/*
 * Base for framing protocols over an IConnectionService. The constructor subscribes to the
 * service's DataReceived, and each chunk goes through ReceivedData. That method uses the
 * subclass's FindStartPacket and AnalyzePacket to drop leading noise, keep partial packets in
 * buffer until more bytes arrive, and split chunks that hold more than one packet. Each complete
 * packet is handed to PacketReceived. Outgoing packets go through Send, which keeps a copy for
 * ReSend, and Notify carries protocol messages to listeners such as Device.
 */
using System;
using Connection.ConnectionServices;
using Connection.Protocols.ProtocolEventArgs;


namespace Connection.Protocols
{
    public abstract class Protocol : IProtocol
    {
        #region События
        private EventHandler<MessageEventArgs> _notify;
        public event EventHandler<MessageEventArgs> Notify
        {
            add
            {
                EventHandler<MessageEventArgs> original;
                EventHandler<MessageEventArgs> current = _notify;
                do
                {
                    original = current;
                    EventHandler<MessageEventArgs> update = (EventHandler<MessageEventArgs>)Delegate.Combine(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _notify, update, original);
                } while (current != original);
            }
            remove
            {
                EventHandler<MessageEventArgs> original;
                EventHandler<MessageEventArgs> current = _notify;
                do
                {
                    original = current;
                    EventHandler<MessageEventArgs> update = (EventHandler<MessageEventArgs>)Delegate.Remove(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _notify, update, original);
                } while (current != original);
            }
        }
        /// <summary>
        /// Reads the delegate once into a local so a concurrent unsubscribe cannot clear it between
        /// the check and the call; the sender is null.
        /// </summary>
        public void ProtocolEvent(String message)
        {
            var handler = _notify;
            if (handler != null)
                handler(null, new MessageEventArgs(message));
        } 
        #endregion

        public readonly IConnectionService connectionService;

        /// <summary>
        /// The last packet passed to Send; it is empty until the first send, so ReSend before that
        /// writes an empty array.
        /// </summary>
        private byte[] _sentPacket = new byte[] { };

        /// <summary>
        /// Отправка пакета
        /// </summary>
        /// <param name="packet"></param>
        protected void Send(IPacket packet)
        {
            Send(packet.GetBytes());
        }
        /// <summary>
        /// Отправка пакета
        /// </summary>
        /// <param name="packet"></param>
        protected void Send(byte[] packet)
        {
            // Cloned so that a caller reusing its array cannot change what ReSend writes later.
            _sentPacket = (byte[])packet.Clone();
            // Write opens the connection if it is closed.
            connectionService.Write(packet);
        }

        protected void ReSend()
        {
            connectionService.Write(_sentPacket);
        }

        public virtual byte[] Data { get; protected set; }

        /// <summary>
        /// Holds the start of a packet whose remaining bytes have not arrived yet; empty means no
        /// partial packet is pending.
        /// </summary>
        public byte[] buffer = new byte[] { };

        protected Protocol(IConnectionService connService)
        {
            if (connService == null)
                throw new ArgumentNullException("connectionService");

            connectionService = connService;
            // ReceivedData runs on whatever thread the service raises DataReceived on.
            connectionService.DataReceived += (o, e) => ReceivedData(e.Data);
        }

        protected abstract void PacketReceived(byte[] data);
        
        /// <summary>
        /// Must return data.Length when no packet start is found at or after index; ReceivedData
        /// relies on this to stop.
        /// </summary>
        public abstract int FindStartPacket(byte[] data, int index);

        public abstract PacketResult AnalyzePacket(byte[] data);

        public abstract void Stop();

        

        protected void ReceivedData(byte[] data)
        {
            if (data == null)
                return;

            var index = 0;

            //if place already have data
            byte[] packet;
            // A pending partial packet already begins at a packet start, so the new bytes are
            // appended without searching and the buffer is cleared.
            if (buffer.Length > 0)
            {
                packet = new byte[buffer.Length + data.Length];
                buffer.CopyTo(packet, 0);
                Array.Copy(data, 0, packet, buffer.Length, data.Length);
                buffer = new byte[] { };
            }
            else
            {
                //find the index of the start of packet
                //if data don't have package return
                index = FindStartPacket(data, 0);

                // No packet start anywhere in the chunk, so the whole chunk is dropped.
                if (index == data.Length)
                    return;

                packet = new byte[data.Length - index];
                Array.Copy(data, index, packet, 0, data.Length - index);
            }


            // if data have " any package number of bytes
            // check data
            PacketResult analyzePackResult = AnalyzePacket(packet);
            // Fail means the packet at the front is invalid. Searching again from index 1 skips
            // its first byte, so each pass moves forward, and the loop ends once no start remains.
            // Example: a 12-byte packet that fails, with the next start at 5, leaves a 7-byte
            // packet to analyse.
            while (analyzePackResult.result == AnalyzePacketResult.Fail)
            {
                index = FindStartPacket(packet, 1);

                if (index == packet.Length)
                    return;

                var previous = (byte[])packet.Clone();
                packet = new byte[packet.Length - index];
                Array.Copy(previous, index, packet, 0, packet.Length);

                analyzePackResult = AnalyzePacket(packet);
            }

            // AnalyzePackResult = None
            // data don't have package return
            if (analyzePackResult.result == AnalyzePacketResult.None)
                return;

            // AnalyzePackResult = Part
            // data is package not full
            if (analyzePackResult.result == AnalyzePacketResult.Part)
            {
                // Part: the bytes received so far are kept whole and completed by the next chunk.
                buffer = new byte[packet.Length];
                packet.CopyTo(buffer, 0);
                return;
            }

            // AnalyzePackResult = Full
            // data is full package
            if (analyzePackResult.result == AnalyzePacketResult.Full)
            {
                PacketReceived(packet);
            }


            // AnalyzePackResult = Over
            // data is package and some bytes
            if (analyzePackResult.result == AnalyzePacketResult.Over)
            {
                // Over: the first length bytes form one packet, and the rest goes back through
                // ReceivedData, which searches it for a new start because the buffer is empty.
                // Example: 20 bytes with length 8 dispatch 8 bytes and process the remaining 12
                // again.
                var firstPacket = new byte[analyzePackResult.length];
                Array.Copy(packet, firstPacket, analyzePackResult.length);
                PacketReceived(firstPacket);

                var rest = new byte[packet.Length - analyzePackResult.length];
                Array.Copy(packet, analyzePackResult.length, rest, 0, rest.Length);
                ReceivedData(rest);
            }
        }

    }
}
