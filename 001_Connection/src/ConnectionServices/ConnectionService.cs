/*
 * Base for transport services: it guards setup, open, close, read and write with state checks and
 * passes the real work to the Do* methods that a subclass implements. Setup problems are reported
 * as text through ConnectionEvent rather than thrown, and settings can only be applied while the
 * connection is closed. Each subclass owns the received-data event and raises it itself.
 */
using System;
using Connection.Protocols.ProtocolEventArgs;

namespace Connection.ConnectionServices
{
    public abstract class ConnectionService : IConnectionService
    {
        #region События и их свойства

        public abstract event EventHandler<ConnectionServiceEventArgs> DataReceived;

        private EventHandler<MessageEventArgs> _connectionEvent;
        public event EventHandler<MessageEventArgs> ConnectionEvent
        {
            // Lock-free subscription: combine with the current delegate list and publish it with
            // CompareExchange; if another thread replaced the list in the meantime, the returned
            // value differs and the loop retries on the newer list.
            add
            {
                EventHandler<MessageEventArgs> original;
                EventHandler<MessageEventArgs> current = _connectionEvent;
                do
                {
                    original = current;
                    EventHandler<MessageEventArgs> update = (EventHandler<MessageEventArgs>)Delegate.Combine(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _connectionEvent, update, original);
                } while (current != original);
            }
            // Same retry loop as add, removing the handler instead.
            remove
            {
                EventHandler<MessageEventArgs> original;
                EventHandler<MessageEventArgs> current = _connectionEvent;
                do
                {
                    original = current;
                    EventHandler<MessageEventArgs> update = (EventHandler<MessageEventArgs>)Delegate.Remove(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _connectionEvent, update, original);
                } while (current != original);
            }
        }

        /// <summary>
        /// Raises ConnectionEvent with a null sender; with no subscribers the message is dropped.
        /// </summary>
        public void connectionEvent(String message)
        {
            if (_connectionEvent != null)
                _connectionEvent(null, new MessageEventArgs(message));
        }

        #endregion

        #region Настройки соединения

        private bool _isReady;
        /// <summary>
        /// Готовность к работе (проинициализировано и настроено)
        /// </summary>
        public bool IsReady
        {
            get { return _isReady; }
            private set { _isReady = value; }
        }

        /// <summary>
        /// Для реализации в подклассах
        /// </summary>
        /// <param name="connectionSettings"></param>
        protected abstract void DoSetConnectionSettings(Connection.IConnectionSettings connectionSettings);
        /// <summary>
        /// Each rejected case reports a message and returns without throwing and without touching
        /// IsReady, so callers learn of a failure only through ConnectionEvent.
        /// </summary>
        public void SetConnectionSettings(Connection.IConnectionSettings connectionSettings)
        {
            if (connectionSettings == null)
            {
                connectionEvent("Настройки соединения не заданы");
                return;
            }
            if (!connectionSettings.IsValid())
            {
                connectionEvent("Настройки заданы неверно");
                return;
            }
            // Settings are refused while open because the shown subclasses read the stored
            // settings only in DoOpen.
            if (IsOpen)
            {
                connectionEvent("Нельзя применить настройки к открытому соединению");
                return;
            }
            DoSetConnectionSettings(connectionSettings);
            // This is the only place that sets IsReady.
            IsReady = true;
        }

        #endregion

        public abstract bool IsOpen { get; }
        /// <summary>
        /// Для реализации в подклассах
        /// </summary>
        protected abstract void DoOpen();
        public void Open()
        {
            // Opening a connection that is already open does nothing, so Open can be called
            // repeatedly.
            if (IsOpen)
                return;
            DoOpen();
        }
        /// <summary>
        /// Для реализации в подклассах
        /// </summary>
        protected abstract void DoClose();
        public void Close()
        {
            if (!IsOpen)
                return;
            DoClose();
        }
        /// <summary>
        /// Для реализации в подклассах
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        protected abstract byte[] DoRead(int count);
        public virtual byte[] Read(int count)
        {
            // A closed connection is only reported here; DoRead still runs, so what happens next
            // depends on the subclass.
            if (!IsOpen)
                connectionEvent("Нельзя читать из закрытого порта");
            return DoRead(count);
        }
        /// <summary>
        /// Для реализации в подклассах
        /// </summary>
        /// <param name="bytes"></param>
        protected abstract void DoWrite(byte[] bytes);
        public virtual void Write(byte[] bytes)
        {
            // Write opens the connection on demand, which needs settings applied first, since the
            // shown subclasses' DoOpen reads them.
            if (!IsOpen)
                Open();
            DoWrite(bytes);
        }

        #region IDisposable

        /// <summary>
        /// Empty here; subclasses override it to release their transport and then call this base.
        /// </summary>
        public virtual void Dispose()
        {
        }

        #endregion
    }
}
