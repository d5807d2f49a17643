/*
 * Contract for a disposable byte transport: settings are supplied, the link is opened and closed,
 * and raw bytes are written. Incoming data and connection messages arrive as events.
 */
using Connection.Connection;

using System;
using Connection.Protocols.ProtocolEventArgs;

namespace Connection.ConnectionServices
{
    public interface IConnectionService : IDisposable
    {
        event EventHandler<ConnectionServiceEventArgs> DataReceived;
        event EventHandler<MessageEventArgs> ConnectionEvent;
        bool IsOpen { get; }

        void Open();

        void Close();

        void Write(byte[] data);

        void SetConnectionSettings(IConnectionSettings connectionSettings);
    }
}
