/*
 * Base for devices that talk through a Protocol. It routes ConnectionEvent messages from the
 * protocol's connection service and Notify messages from the protocol itself into one Notify
 * event, so a subscriber sees transport and protocol notices together. Connection handling
 * (settings, connect, disconnect, state and disposal) goes straight to the protocol's connection
 * service, which the device and the protocol share.
 */
using System;
using Connection.ConnectionServices;
using Connection.Connection;
using Connection.Protocols;
using Connection.Protocols.ProtocolEventArgs;

namespace Connection.Devices
{
    public abstract class Device : IDevice
    {
        #region События и их свойства
        private EventHandler<MessageEventArgs> _notify;
        public event EventHandler<MessageEventArgs> Notify
        {
            // Lock-free subscription: combine with the current list and publish it with
            // CompareExchange, retrying if another thread changed the list first.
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
        /// Uses the same compare-exchange accessors as Notify.
        /// </summary>
        private EventHandler<MessageEventArgs> _error;
        public event EventHandler<MessageEventArgs> Error
        {
            add
            {
                EventHandler<MessageEventArgs> original;
                EventHandler<MessageEventArgs> current = _error;
                do
                {
                    original = current;
                    EventHandler<MessageEventArgs> update = (EventHandler<MessageEventArgs>)Delegate.Combine(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _error, update, original);
                } while (current != original);
            }
            remove
            {
                EventHandler<MessageEventArgs> original;
                EventHandler<MessageEventArgs> current = _error;
                do
                {
                    original = current;
                    EventHandler<MessageEventArgs> update = (EventHandler<MessageEventArgs>)Delegate.Remove(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _error, update, original);
                } while (current != original);
            }
        }

        #endregion

        #region Методы для работы с протоколом

        private byte[] buffer = new byte[] { };

        protected readonly Protocol _protocol;
        /// <summary>
        /// Subclasses pass a protocol that is already built; a null one throws before any
        /// subscription is made.
        /// </summary>
        protected Device(Protocol protocol)
        {
            if (protocol == null) throw new ArgumentNullException("protocol");
            _protocol = protocol;
            // Both subscriptions are made once, here; messages from either source are raised again
            // through DeviceEvent with a null sender.
            _protocol.connectionService.ConnectionEvent += (o, e) => DeviceEvent(e.Message);
            _protocol.Notify += (o, e) => DeviceEvent(e.Message);
        }

        public void DeviceEvent(String message)
        {
            // Reading the delegate into a local first keeps a concurrent unsubscribe from clearing
            // it between the check and the call.
            var handler = _notify;
            if (handler != null)
                handler(null, new MessageEventArgs(message));
        }

        #endregion

        #region Методы, специфичные для устройства

        #region Соединение
        
        /// <summary>
        /// Задать настройки соединения
        /// </summary>
        /// <param name="connectionSettings"></param>
        public virtual void SetConnectionSettings(IConnectionSettings connectionSettings)
        {
            // Rejected settings do not throw: ConnectionService reports them on ConnectionEvent,
            // which arrives here as a Notify message.
            _protocol.connectionService.SetConnectionSettings(connectionSettings);
        }

        /// <summary>
        /// Подключиться автоматическими или текущими настройками
        /// </summary> 
        public virtual void Connect()
        {
            // Does nothing when already open; a serial open failure surfaces as a Notify message,
            // while the TCP client service throws.
            _protocol.connectionService.Open();
        }

        /// <summary>
        /// Отключиться
        /// </summary>
        public virtual void Disconnect()
        {
            _protocol.connectionService.Close();
        }

        public virtual void Dispose()
        {
            // Disposes the service that the protocol also holds, so the protocol's transport is
            // released too.
            _protocol.connectionService.Dispose();
        }

        public virtual bool IsConnected
        {
            get
            {
                return _protocol.connectionService.IsOpen;
            }
        }

        #endregion

        #endregion
    }
}
