/*
 * Abstract device base for БКВ: it passes a protocol to Device, keeps a configuration for
 * subclasses, and requires them to expose ReceivedTime.
 */
using System;
using System.Text;
using Connection.Connection;
using Connection.Protocols.ProtocolEventArgs;
using Connection.Devices;

namespace SyncTimeDevices.Devices
{
    public abstract class Bkv : Device
    {
        protected BkvConfiguration _bkvConfig;

        public abstract event EventHandler<TimeEventArgs> ReceivedTime;

        public Bkv(Connection.Protocols.Protocol protocol)
            : base(protocol)
        { 

        }
    }
}
