namespace Connection.Connection
{
    /// <summary>
    /// The new keyword hides the base property, so a reference typed as the base class reads the
    /// base value instead.
    /// </summary>
    public class TcpIPServerConnection : TcpIPBaseConnection
    {
        public new ConnectionType ConnectionType
        {
            get
            {
                return ConnectionType.TcpIPServer;
            }
        }
    }
}
