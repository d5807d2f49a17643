/*
 * Contract for a disposable device that connects and disconnects, reports its connection state and
 * raises Notify messages.
 */
using System;

using Connection.Protocols.ProtocolEventArgs;

namespace Connection.Devices
{
    public interface IDevice: IDisposable
    {
        event EventHandler<MessageEventArgs> Notify;
        bool IsConnected { get; }
        void Connect();
        void Disconnect();
    }
}
