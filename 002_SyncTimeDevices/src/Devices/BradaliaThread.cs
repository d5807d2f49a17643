using System;
using Connection.Devices;
using Connection.Protocols;
using Connection.Protocols.IEC101;
using Connection.Protocols.ProtocolEventArgs;

namespace SyncTimeDevices.Devices
{
    /// <summary>
    /// Энкс поток.
    /// </summary>
    public class BradaliaThread
    {
        /// <summary>
        /// Событие между потоком отображения и потоком энкс.
        /// </summary>
        public EventHandler<MessageEventArgs> LogNotify;
        /// <summary>
        /// Событие ошибки между потоком отображения и потоком энкс.
        /// </summary>
        public EventHandler<MessageEventArgs> LogError;

        /// <summary>
        /// Holds only the log events; it has no logic of its own.
        /// </summary>
        public BradaliaThread() { }
    }
}
