/*
 * Drives a TCP client socket as a connection service. The socket is set to non-blocking mode, and
 * each connect, disconnect, receive and send is started with a Begin call and then waited on
 * through its wait handle with no timeout. As a result, each public operation blocks until it is
 * done. Unlike the serial service, failures are thrown, wrapped in Exception with the original as
 * the inner exception. Closing discards the socket and creates a fresh one, so the service can be
 * opened again.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Connection.Connection;

namespace Connection.ConnectionServices
{
    public class TcpIPClientConnectionService : ConnectionService
    {
        #region События и их свойства

        private EventHandler<ConnectionServiceEventArgs> _dataReceived;
        public override event EventHandler<ConnectionServiceEventArgs> DataReceived
        {
            add
            {
                EventHandler<ConnectionServiceEventArgs> original;
                EventHandler<ConnectionServiceEventArgs> current = _dataReceived;
                do
                {
                    original = current;
                    EventHandler<ConnectionServiceEventArgs> update = (EventHandler<ConnectionServiceEventArgs>)Delegate.Combine(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _dataReceived, update, original);
                } while (current != original);
            }
            remove
            {
                EventHandler<ConnectionServiceEventArgs> original;
                EventHandler<ConnectionServiceEventArgs> current = _dataReceived;
                do
                {
                    original = current;
                    EventHandler<ConnectionServiceEventArgs> update = (EventHandler<ConnectionServiceEventArgs>)Delegate.Remove(original, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _dataReceived, update, original);
                } while (current != original);
            }
        }

        #endregion

        /// <summary>
        /// Set by DoSetConnectionSettings; DoOpen reads its address and port, so settings must be
        /// applied before Open or Write.
        /// </summary>
        private TcpIPClientConnection _connection;

        private Socket _socket;

        
        public TcpIPClientConnectionService()
        {
            Initialize(new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp));
        }

        public TcpIPClientConnectionService(Socket socket)
        {
            Initialize(socket);
        }

        /// <summary>
        /// Creates a socket only when none is held; a socket already held is kept.
        /// </summary>
        private void Initialize()
        {
            if(_socket == null)
            {
                Initialize(new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp));
            }
        }

        private void Initialize(Socket socket)
        {
            _socket = socket;
            // Applied to a caller-supplied socket as well, so that socket's mode changes too.
            _socket.Blocking = false;
        }

        #region IDisposable

        /// <summary>
        /// Closes the socket after base disposal; a socket passed to the constructor is owned and
        /// closed here too.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _socket.Close();
        }

        #endregion

        #region Открытие/закрытие

        public override bool IsOpen
        {
            get
            {
                // Socket.Connected reflects the state at the last completed operation, so a
                // dropped peer can still read as open until the next send or receive.
                return _socket.Connected;
            }
        }

        protected override void DoSetConnectionSettings(Connection.IConnectionSettings connection)
        {
            _connection = (TcpIPClientConnection)connection;
        }

        protected override void DoOpen()
        {
            Initialize();

            IAsyncResult result;
            try
            {
                // The stored settings supply the endpoint; if no settings were applied, the
                // resulting exception is caught and rewrapped as "Error connecting socket".
                result = _socket.BeginConnect(_connection.IPAddress, _connection.Port, null, null);
            }
            catch (Exception e)
            {
                throw new Exception("Error connecting socket", e);
            }

            // Waits with no timeout, so Open blocks until the connect attempt itself completes or
            // fails.
            result.AsyncWaitHandle.WaitOne();
            try
            {
                _socket.EndConnect(result);
            }
            catch (Exception e)
            {
                throw new Exception("Error connecting socket", e);
            }
            if (!_socket.Connected)
            {
                throw new Exception("Error connecting socket");
            }
        }

        protected override void DoClose()
        {
            IAsyncResult result;
            try
            {
                // Passing false means the socket cannot be reused after disconnecting, which is
                // why it is replaced below.
                result = _socket.BeginDisconnect(false, null, null);
            }
            catch (Exception e)
            {
                throw new Exception("Error disconnecting socket", e);
            }
            result.AsyncWaitHandle.WaitOne();
            try
            {
                _socket.EndDisconnect(result);
            }
            catch (Exception e)
            {
                throw new Exception("Error disconnecting socket", e);
            }
            if (_socket.Connected)
            {
                throw new Exception("Error disconnecting socket");
            }
            // The socket was disconnected without reuse, so the next Open gets a new one.
            _socket.Close();
            Initialize(new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp));
        }
        #endregion
        
        protected override byte[] DoRead(int count)
        {
            var buffer = new byte[count];
            var nbytes = 0;
            var nread = 0;
            while (nbytes < count)
            {
                IAsyncResult result;
                try
                {
                    // Each pass asks only for the bytes still missing and places them after those
                    // already received.
                    result = _socket.BeginReceive(buffer, nbytes, count - nbytes, SocketFlags.None, null, null);
                }
                catch (Exception e)
                {
                    throw new Exception("Error on receiving", e);
                }
                result.AsyncWaitHandle.WaitOne();
                try
                {
                    nread = _socket.EndReceive(result);
                }
                catch (Exception e)
                {
                    throw new Exception("Error on receiving", e);
                }

                // The socket returns a zero-byte receive once the remote side has shut down; that
                // ends the read with a TimeoutException. Example: count 10 with receives of 6 and
                // then 0 throws with "6 of 10".
                if (nread == 0)
                {
                    throw new TimeoutException(String.Format("Превышено время ожидания, получено {0} байт из {1}", nbytes, count));
                }

                nbytes += nread;
            }
            return buffer;
        }

        protected override void DoWrite(byte[] bytes)
        {
            var nwrote = 0;
            while (nwrote < bytes.Length)
            {
                IAsyncResult result;
                try
                {
                    // A send can accept fewer bytes than offered, so the offset advances by what
                    // EndSend reports and the rest is offered again. Example: 100 bytes sent as
                    // 60, then 40.
                    result = _socket.BeginSend(bytes, nwrote, bytes.Length - nwrote, SocketFlags.None, null, null);
                }
                catch (Exception e)
                {
                    throw new Exception("Error on receiving", e);
                }
                result.AsyncWaitHandle.WaitOne();
                try
                {
                    nwrote += _socket.EndSend(result);
                }
                catch (Exception e)
                {
                    throw new Exception("Error on receiving", e);
                }
            }
        }
    }
}
