using System;
using Connection.Devices;
using Connection.Protocols;
using Connection.Protocols.ProtocolEventArgs;

namespace SyncTimeDevices.Devices
{
    /// <summary>
    /// Base for telecontrol devices: it holds the configuration and log events, and leaves Start
    /// and Stop to the subclasses.
    /// </summary>
    public abstract class Bradalia : Device
    {
        /// <summary>
        /// Событие между потоком программы и потоком энкс.
        /// </summary>
        public EventHandler<MessageEventArgs> LogNotify;
        /// <summary>
        /// Событие ошибки между потоком программы и потоком энкс.
        /// </summary>
        public EventHandler<MessageEventArgs> LogError;

        /// <summary>
        /// Конфигурация энкс.
        /// </summary>
        protected BradaliaConfiguration _bradaliaConfig;

        /// <summary>
        /// Запуск экнс
        /// </summary>
        public abstract void Start();

        /// <summary>
        /// Остановка энкс.
        /// </summary>
        public abstract void Stop();

        /// <summary>
        /// Конструктор энкс.
        /// </summary>
        /// <param name="protocol">Протокол связи</param>
        public Bradalia(BradaliaConfiguration config, Protocol protocol) : base(protocol)
        {
            // Subclasses read the sync mode and settings from _bradaliaConfig in their own
            // constructors, after this has run.
            this._bradaliaConfig = config;
        }
    }
}
