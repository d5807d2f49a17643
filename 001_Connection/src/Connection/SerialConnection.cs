/*
 * Holds the port name, baud rate and parity for a serial link, reports its kind as Serial, and
 * lets a connection service check them before accepting them. SerialConnectionService copies these
 * values onto its SerialPort each time it opens.
 */
using System;
using System.IO.Ports;

namespace Connection.Connection
{
    public class SerialConnection : IConnectionSettings
    {
        public ConnectionType ConnectionType
        {
            get
            {
                return ConnectionType.Serial;
            }
        }

        private string _portName;
        public string PortName
        {
            get { return _portName; }
            set { _portName = value; }
        }

        private int _baudRate;
        public int BaudRate
        {
            get { return _baudRate; }
            set { _baudRate = value; }
        }

        private Parity _parity;
        public Parity Parity
        {
            get { return _parity; }
            set { _parity = value; }
        }


        public bool IsValid()
        {
            bool rv = true;
            // The port name must be non-empty and begin with COM in any letter case, so "com3"
            // passes and an empty name fails; Parity is not checked.
            rv &= (!String.IsNullOrEmpty(PortName) && PortName.StartsWith("COM", StringComparison.InvariantCultureIgnoreCase));
            rv &= (BaudRate > 0);
            return rv;
        }

        public override string ToString()
        {
            // Example: COM3, 9600 and Parity.None give "COM3:9600,None".
            return string.Format("{0}:{1},{2}", PortName, BaudRate, Parity);
        }
    }
}
