/*
 * Drives a SerialPort as a connection service. Settings are kept as a SerialConnection and copied
 * onto the port in DoOpen, so changes take effect at the next open. Incoming bytes reach callers
 * in two ways: the port's DataReceived handler reads whatever is buffered and raises DataReceived,
 * while Read polls the port directly. Both take bytes from the same port buffer, so data read by
 * one path is not seen by the other. Open and close failures become ConnectionEvent messages, not
 * exceptions.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using Connection.Connection;

namespace Connection.ConnectionServices
{
    public class SerialConnectionService : ConnectionService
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
        /// Set by DoSetConnectionSettings; SetPortProperties dereferences it, so settings must be
        /// applied before the first Open.
        /// </summary>
        private SerialConnection _connection;

        protected SerialPort _port;

        /// <summary>
        /// The given port is owned from here on: its events are wired now and Dispose disposes it.
        /// </summary>
        public SerialConnectionService(SerialPort serialPort)
        {
            _port = serialPort;
            _port.DataReceived += Received;
            _port.ErrorReceived += ErrorReceived;
        }

        public SerialConnectionService()
            : this(new SerialPort())
        {
        }

        #region IDisposable

        public override void Dispose()
        {
            base.Dispose();
            _port.Dispose();
        }

        #endregion

        #region Открытие/закрытие

        public override bool IsOpen
        {
            get
            {
                return _port.IsOpen;
            }
        }

        protected override void DoSetConnectionSettings(Connection.IConnectionSettings connection)
        {
            _connection = (SerialConnection)connection;
        }

        protected override void DoOpen()
        {
            SetPortProperties();
            try
            {
                // If Open throws, the error becomes a message and IsOpen stays false, so callers
                // must check IsOpen or listen to ConnectionEvent.
                _port.Open();
            }
            catch (Exception e)
            {
                connectionEvent(String.Format("Невозможно открыть порт: {0}", e.Message));
            }
        }

        protected override void DoClose()
        {
            try
            {
                _port.Close();
            }
            catch (Exception e)
            {
                connectionEvent(String.Format("Невозможно закрыть порт: {0}", e.Message));
            }
        }

        #endregion

        /// <summary>
        /// Reads until count bytes have arrived or the port's read timeout passes. A short read is
        /// reported, but the full-size buffer is still returned, with zeros after the received bytes.
        /// </summary>
        protected override byte[] DoRead(int count)
        {
            var buffer = new byte[count];
            var nbytes = 0;
            // Starting at 1 lets the loop make its first read; a timeout sets it to 0, which ends
            // the loop.
            var nread = 1; // Setup first pass.
            while ((nread > 0) && (nbytes < count))
            {
                // Read all available bytes up to the requested amount.
                try
                {
                    // Example: count 8, the first read returns 5 and the next times out. nbytes
                    // stays 5, the loop exits, and "5 of 8" is reported with buffer[5..7] left
                    // zero.
                    nread = _port.Read(buffer, nbytes, buffer.Length - nbytes);
                }
                catch (TimeoutException)
                {
                    nread = 0;
                }
                nbytes += nread;
            }

            if (nbytes < count)
                connectionEvent(String.Format("Превышено время ожидания, получено {0} байт из {1}", nbytes, count));
            return buffer;
        }
       
        protected override void DoWrite(byte[] bytes)
        {
            // Hands the whole array to the port in one call.
            _port.Write(bytes, 0, bytes.Length);
        }
        
        private void SetPortProperties()
        {
            _port.PortName = _connection.PortName;
            _port.BaudRate = _connection.BaudRate;
            _port.Parity = _connection.Parity;
        }

        /// <summary>
        /// SerialPort raises this on a secondary thread. Reads exactly what is buffered at this
        /// moment; any failure drops this chunk without notice.
        /// </summary>
        protected void Received(object sender, SerialDataReceivedEventArgs e)
        {
            Debug.WriteLine("Serial Port Received Data");

            byte[] data = null;
            try
            {
                var bytesToRead = _port.BytesToRead;
                data = new byte[bytesToRead];
                _port.Read(data, 0, bytesToRead);
            }
            catch
            {
                return;
            }

            // Copying the delegate first keeps a concurrent unsubscribe from clearing it between
            // the null check and the call.
            var handler = _dataReceived;
            if (data != null && handler != null)
                handler(null, new ConnectionServiceEventArgs(data));
        }

        /// <summary>
        /// After a port error, reads the buffered bytes and discards them; nothing is raised and
        /// errors are swallowed.
        /// </summary>
        protected void ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            Debug.WriteLine("Serial Port Error Received Data");

            byte[] data = null;
            try
            {
                var bytesToRead = _port.BytesToRead;
                data = new byte[bytesToRead];
                _port.Read(data, 0, bytesToRead);
            }
            catch { }
        }

        /// <summary>
        ///  Миллисекунд на ожидание
        /// </summary>
        /// <param name="length">в байтах</param>
        /// <returns>возвращает таймаут чтения</returns>
        public int DelayReceive(byte length)
        {
            // Ten bits per byte, eleven when parity is on. Example: length 10 at 9600 baud without
            // parity gives 10*10*1000/9600 = 10 ms after integer division; with parity it gives
            // 110000/9600 = 11 ms.
            byte bitsPerByte = 10;
            if (_port.Parity != Parity.None)
                bitsPerByte++;

            // Uses the port's current BaudRate and Parity, which match the settings only after an
            // Open has copied them.
            return (bitsPerByte * length * 1000 / _port.BaudRate);
        }
    }
}
