/*
 * Holds the port name, baud rate and parity that BkvTSIP and Bradalia101 pass into a
 * SerialConnection when they set up their links. The setters store values without checks, so an
 * empty port or a zero rate reaches the connection as given.
 */
using System.IO.Ports;
using System.ComponentModel;

namespace SyncTimeDevices
{
    /// <summary>
    /// Стуктура хранящая параметры последовательного порта
    /// </summary>
    public class SerialConnectionSettings
    {
        private string _port;
        /// <summary>
        /// Порт
        /// </summary>
        [DisplayName("Порт")]
        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }

        /// <summary>
        /// Becomes the SerialConnection's BaudRate in the device constructors.
        /// </summary>
        private int _baudrate;
        /// <summary>
        /// Скорость подключения
        /// </summary>
        [DisplayName("Скорость")]
        public int Baudrate
        {
            get { return _baudrate; }
            set { _baudrate = value; }
        }

        private Parity _parity;
        /// <summary>
        /// Четность
        /// </summary>
        [DisplayName("Четность")]
        public Parity Parity
        {
            get { return _parity; }
            set { _parity = value; }
        }
    }
}
