namespace Connection.Connection
{
    /// <summary>
    /// The new keyword hides the base property, so a reference typed as the base class reads the
    /// base value instead; the interface is named again so that IConnectionSettings reads this one.
    /// </summary>
    public class TcpIPServerConnection : TcpIPBaseConnection, IConnectionSettings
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
