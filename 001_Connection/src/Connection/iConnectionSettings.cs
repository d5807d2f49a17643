/*
 * Describes a link's configuration: which of three connection kinds it is, and whether the
 * settings pass their own validity check.
 */
using System;

namespace Connection.Connection
{
    public enum ConnectionType
    {
        Serial,
        TcpIPClient,
        TcpIPServer
    }

    public interface IConnectionSettings
    {
        ConnectionType ConnectionType { get; }
        Boolean IsValid();
    }
}
