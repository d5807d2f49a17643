using System;
using System.Runtime.Serialization;

namespace SyncTimeDevices
{
    /// <summary>
    /// Класс, представляющий структуру хранения данных конфигурации программы синхронизации времени.
    /// </summary>
    [DataContract]
    public class SynchTimeConfiguration
    {
        #region Поля

        /// <summary>
        /// The version is serialised with the configuration and is 0 by default.
        /// </summary>
        private byte _version = 0;
        /// <summary>
        /// Empty arrays rather than null, so an unconfigured instance iterates cleanly.
        /// Deserialisation skips these initialisers, so the getters give an empty array for a
        /// list that the file leaves out.
        /// </summary>
        private BradaliaConfiguration[] _bradaliaConfigurations = new BradaliaConfiguration[0];
        private BkvConfiguration[] _bkvConfigurations = new BkvConfiguration[0];
        #endregion

        #region Свойства

        /// <summary>
        /// Номер версии программы.
        /// </summary>
        [DataMember]
        public byte Version
        {
            get { return this._version; }
            set { this._version = value; }
        }

        /// <summary>
        /// Энкс подключения.
        /// </summary>
        [DataMember]
        public BradaliaConfiguration[] BradaliaConfigurations
        {
            get { return this._bradaliaConfigurations ?? new BradaliaConfiguration[0]; }
            set { this._bradaliaConfigurations = value; }
        }

        /// <summary>
        /// Электросчетчики подключения.
        /// </summary>
        [DataMember]
        public BkvConfiguration[] BkvConfigurations
        {
            get { return this._bkvConfigurations ?? new BkvConfiguration[0]; }
            set { this._bkvConfigurations = value; }
        }
        #endregion
    }
}
