/*
 * Drives a БКВ over NMEA: constructors attach to the protocol's time events, and received times
 * are re-raised through ReceivedTime.
 */
using System;
using Connection.Connection;
using Connection.Protocols.ProtocolEventArgs;

namespace SyncTimeDevices.Devices
{
    public class BkvNMEA : Bkv
    {
        public override event EventHandler<TimeEventArgs> ReceivedTime;

        #region Конструкторы
        /// <summary>
        /// Runs the two-argument constructor first, then applies the configured serial port, baud
        /// rate and parity; only this constructor calls SetConnectionSettings.
        /// </summary>
        public BkvNMEA(BkvConfiguration config)
            : this(config, new Connection.Protocols.NMEA.Nmea())
        {
            _bkvConfig = config;

            this.SetConnectionSettings(new SerialConnection() 
            { 
                PortName = _bkvConfig.SerialConnection.Port,
                BaudRate = _bkvConfig.SerialConnection.Baudrate,
                Parity = _bkvConfig.SerialConnection.Parity
            });

        }
        public BkvNMEA(BkvConfiguration config, Connection.Protocols.NMEA.Nmea protocol)
            : base(protocol)
        {
            _bkvConfig = config;

            // The lambda forwards every TimeSynch event of this protocol instance to receiveTime.
            protocol.TimeSynch += (o, e) => receiveTime(e);
        }

        public BkvNMEA() : this(new BkvConfiguration(), 
                                   new Connection.Protocols.NMEA.Nmea())
        {
        }
        #endregion Конструкторы

        private void receiveTime(TimeEventArgs time)
        {
            // Re-raises with a null sender and a new TimeEventArgs that copies only Time, passing
            // null as the second argument.
            if (ReceivedTime!=null) ReceivedTime(null, new TimeEventArgs(time.Time, null));
        }
    }
}
