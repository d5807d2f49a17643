/*
 * Holds the address and port shared by the TCP client and server connection kinds, with the
 * validity check a connection service runs before accepting them; each subclass supplies its own
 * kind through a hiding ConnectionType property.
 */
using System.Net;

namespace Connection.Connection
{
    public abstract class TcpIPBaseConnection : IConnectionSettings
    {
        private ConnectionType _connectionType;
        public ConnectionType ConnectionType
        {
            get { return _connectionType; }
            // Only this class can assign the field; subclasses report their kind through their own
            // ConnectionType instead.
            private set { _connectionType = value; }
        }

        private IPAddress _ipAddress;
        public IPAddress IPAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        private int _port;
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public bool IsValid()
        {
            bool rv = true;
            // Valid only when an address is set and the port is above zero.
            rv &= (IPAddress != null);
            rv &= (Port > 0);
            return rv;
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", IPAddress, Port);
        }
    }
}
