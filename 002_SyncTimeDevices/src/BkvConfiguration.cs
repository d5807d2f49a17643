/*
 * Holds the settings of a БКВ-409М time source: its name, protocol, serial port and
 * synchronization timing. The DataMember properties are the name, protocol, serial settings
 * object, mode and timing object. The flat properties (ComPort, StartTime, SynchBound and the
 * rest) carry display names and no DataMember, and read and write straight into the two nested
 * objects. The constructor must build both nested objects before InitializeDefaultValues runs,
 * because every flat property dereferences them. Their setters refuse null, so after construction
 * they cannot be replaced by null.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SyncTimeDevices
{
    /// <summary>
    /// Конфигурация БКВ-409М
    /// </summary>
    [DataContract]
    public class BkvConfiguration : DeviceConfiguration
    {
        private string _name;
        /// <summary>
        /// Checked against the declared BkvProtocol members on every assignment through Protocol.
        /// </summary>
        private BkvProtocol _protocol;
        /// <summary>
        /// Shared by reference with ComPort, ComBaudrate and ComParity; replacing it through
        /// SerialConnection makes those properties read and write the new object.
        /// </summary>
        private SerialConnectionSettings _serialConnectionSettings;
        private BkvSynchMode _synchMode;
        /// <summary>
        /// Backs StartTime, Interval, Down, Up, UseSynchBound and SynchBound, which all reach into
        /// its nested PeriodicTime, DifferenceTime and SynchBoundTime parts.
        /// </summary>
        private TimeSynchSettings _timeSynchSettings;


        #region Общие настройки для всех типов протоколов

        /// <summary>
        /// Имя устройства
        /// </summary>
        [DataMember]
        [DisplayName("Имя")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Протокол передачи данных
        /// </summary>
        [DataMember]
        [DisplayName("Протокол")]
        public BkvProtocol Protocol
        {
            get { return _protocol; }
            set
            {
                // Enum.IsDefined rejects an integer cast to BkvProtocol that names no declared
                // member, so such a value throws and the old protocol stays.
                if (!Enum.IsDefined(typeof(BkvProtocol), value))
                    throw new ArgumentException();
                _protocol = value;
            }
        }

        /// <summary>
        /// Настройки последовательного соединения
        /// </summary>
        [DataMember]
        [DisplayName("Настройки протоколов")]
        public SerialConnectionSettings SerialConnection
        {
            get { return _serialConnectionSettings; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("BradaliaProtocolsSettings");
                _serialConnectionSettings = value;
            }
        }

        /// <summary>Последовательный порт для БКВ-409М</summary>
        [DisplayName("COM порт")]
        public string ComPort
        {
            get { return _serialConnectionSettings.Port; }
            set
            {
                // Null is refused here; any other string is passed to the nested settings object
                // as is.
                if (value == null)
                    throw new ArgumentNullException("ComPort");
                _serialConnectionSettings.Port = value;

            }
        }

        /// <summary>Скорость передачи данных последовательного порта</summary>
        [DisplayName("COM скорость")]
        public int ComBaudrate
        {
            get { return _serialConnectionSettings.Baudrate; }
            set
            {

                // No range check at this level; any int, zero or negative included, is handed to
                // the nested Baudrate setter.
                _serialConnectionSettings.Baudrate = value;
            }
        }
        /// <summary>Четность передачи данных последовательного порта</summary>
        [DisplayName("COM четность")]
        public System.IO.Ports.Parity ComParity
        {
            get { return _serialConnectionSettings.Parity; }
            set
            {
                _serialConnectionSettings.Parity = value;
            }
        }

        #endregion



        #region настройки режимов синхронизации

        /// <summary>
        /// Режим синхронизации
        /// </summary>
        [DataMember]
        [DisplayName("Настройки режима синхронизации")]
        public BkvSynchMode SynchMode
        {
            get { return _synchMode; }
            set { _synchMode = value; }
        }

        /// <summary>
        /// Настройки режимов синхронизации
        /// </summary>
        [DataMember]
        [DisplayName("Настройки режимов синхронизации")]
        public TimeSynchSettings TimeSynch
        {
            get { return _timeSynchSettings; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("timeSynchSettings");
                _timeSynchSettings = value;
            }
        }

        /// <summary>
        /// Время запуска синхронизации
        /// </summary>
        [DisplayName("Время запуска")]
        public TimeSpan StartTime
        {
            // Both StartTime and Interval go through PeriodicTime of the current timing object, so
            // assigning a new TimeSynch switches them to that object's values.
            get { return _timeSynchSettings.PeriodicTime.StartTime; }
            set { _timeSynchSettings.PeriodicTime.StartTime = value; }
        }

        /// <summary>
        /// Интервал временной синхронизации
        /// </summary>
        [DisplayName("Период синхронизации")]
        public TimeSpan Interval
        {
            get { return _timeSynchSettings.PeriodicTime.Interval; }
            set { _timeSynchSettings.PeriodicTime.Interval = value; }
        }

        /// <summary>
        /// Нижняя граница рассинхронизации
        /// </summary>
        [DisplayName("Нижняя граница рассинхронизации")]
        public TimeSpan Down
        {
            // Down and Up both live in DifferenceTime of the timing object; nothing here checks
            // that Down and Up are ordered or positive.
            get { return _timeSynchSettings.DifferenceTime.Down; }
            set { _timeSynchSettings.DifferenceTime.Down = value; }
        }

        /// <summary>
        /// Верхняя граница рассинхронизации
        /// </summary>
        [DisplayName("Верхняя граница рассинхронизации")]
        public TimeSpan Up
        {
            get { return _timeSynchSettings.DifferenceTime.Up; }
            set { _timeSynchSettings.DifferenceTime.Up = value; }
        }

        /// <summary>
        /// Использовать зону нечувствительности синхронизации
        /// </summary>
        [DisplayName("Использовать зону нечувствительности синхронизации")]
        public bool UseSynchBound
        {
            // UseSynchBound and SynchBound are kept separately, so the interval is stored whatever
            // the flag says.
            get { return _timeSynchSettings.SynchBoundTime.UseSynchBound; }
            set { _timeSynchSettings.SynchBoundTime.UseSynchBound = value; }
        }

        /// <summary>
        ///  Зона нечувствительности синхронизации
        /// </summary>
        [DisplayName("Зона нечувствительности синхронизации")]
        public TimeSpan SynchBound
        {
            get { return _timeSynchSettings.SynchBoundTime.Interval; }
            set { _timeSynchSettings.SynchBoundTime.Interval = value; }
        }
        #endregion



        /// <summary>
        /// Goes through the property setters, so their null checks run; both nested objects must
        /// exist before InitializeDefaultValues writes into them.
        /// </summary>
        public BkvConfiguration()
        {
            SerialConnection = new SerialConnectionSettings();

            TimeSynch = new TimeSynchSettings();
           
            InitializeDefaultValues();
        }

        /// <summary>
        /// Writes through the nested objects rather than the flat wrappers, giving name БКВ, NMEA
        /// protocol, COM4 at 9600 baud with odd parity and periodic mode.
        /// </summary>
        private void InitializeDefaultValues()
        {
            Name = "БКВ";

            Protocol = BkvProtocol.nmea;

            SerialConnection.Port = "COM4";
            SerialConnection.Baudrate = 9600;
            SerialConnection.Parity = System.IO.Ports.Parity.Odd;

            SynchMode = BkvSynchMode.Periodic;
            // TimeSpan arguments are days, hours, minutes, seconds, milliseconds: start 1 s,
            // period 30 s.
            TimeSynch.PeriodicTime.StartTime = new TimeSpan(0, 0, 0, 1, 0);
            TimeSynch.PeriodicTime.Interval = new TimeSpan(0, 0, 0, 30, 0);
            // Up and Down are each 0.5 s.
            TimeSynch.DifferenceTime.Up = new TimeSpan(0, 0, 0, 0, 500);
            TimeSynch.DifferenceTime.Down = new TimeSpan(0, 0, 0, 0, 500);

            TimeSynch.SynchBoundTime.UseSynchBound = false;
            // TimeSpan(0,1,0,0,0) is one hour, stored while the bound flag is off.
            TimeSynch.SynchBoundTime.Interval = new TimeSpan(0,1,0,0,0);
        }
    }
}
