using System;
using Connection.Connection;
using Connection.Protocols;
using Connection.Protocols.TSIP;
using Connection.Protocols.ProtocolEventArgs;

namespace SyncTimeDevices.Devices
{
    /// <summary>
    /// Класс бкв, использующий протокол TSIP.
    /// </summary>
    public class BkvTSIP : Bkv
    {
        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public BkvTSIP() : this(new BkvConfiguration(), new Tsip()) { }

        /// <summary>
        /// Конструктор класса, работающего по протоколу tsip, с настройками конфигурации.
        /// </summary>
        /// <param name="config">Настройки конфигурации класса</param>
        public BkvTSIP(BkvConfiguration config) : this(config, new Tsip())
        {
            this._bkvConfig = config;
            // The serial port is taken from the configuration; the chained constructor has already
            // stored config and subscribed to TimeSynch.
            this.SetConnectionSettings(new SerialConnection() { PortName = this._bkvConfig.SerialConnection.Port, BaudRate = this._bkvConfig.SerialConnection.Baudrate, Parity = this._bkvConfig.SerialConnection.Parity });
        }

        /// <summary>
        /// Конструктор класса, работающего по протоколу tsip, с протоколом.
        /// </summary>
        /// <param name="protocol">Используемый протокол</param>
        public BkvTSIP(BkvConfiguration config, Tsip protocol) : base(protocol) 
        {
            this._bkvConfig = config;
            // TIME SYNCH events from Tsip are re-raised as ReceivedTime with a fresh TimeEventArgs
            // and a null sender.
            protocol.TimeSynch += (o, e) => receiveTime(e); 
        }

        /// <summary>
        /// Событие полученного от электросчетчика времени.
        /// </summary>
        public override event EventHandler<TimeEventArgs> ReceivedTime;

        /// <summary>
        /// Обработчик события полученного времени.
        /// </summary>
        /// <param name="time">Аргумент события</param>
        private void receiveTime(TimeEventArgs time)
        {
            if (this.ReceivedTime != null)
                this.ReceivedTime(null, new TimeEventArgs(time.Time, null));
        }
    }
}
