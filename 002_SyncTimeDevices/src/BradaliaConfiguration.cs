/*
 * Holds the settings of an ЭНКС device: its name, address, protocol choice and time
 * synchronization, plus the IEC 101 serial and ASDU settings and the IEC 104 Ethernet and k, w,
 * t1–t3 parameters. The persisted state sits in a few DataMember properties: name, protocol,
 * address, the nested protocol settings tree, mode and timing object. Many flat, display-named
 * wrappers reach several levels down that tree, so they depend on the constructor building it
 * first. Range checks appear both in the wrappers and in the nested setters, with the same bounds.
 * BradaliaAsduSettings is the ASDU leaf of that tree.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SyncTimeDevices
{
   /// <summary>
   /// Holds three address field lengths in bytes; each setter throws ArgumentException outside its
   /// range (A and B 1 to 2, C 1 to 3). The fields start at 0, outside every range, until assigned.
   /// </summary>
   public class BradaliaAsduSettings
  {
      private byte _a;
      private byte _b;
      private byte _c;


      /// <summary> Длина поля адреса ASDU в байтах </summary>
      [DisplayName("A")]
      public byte A
      {
          get { return _a; }
          set
          {
              if (value < 1 || value > 2)
                  throw new ArgumentException();
              _a = value;
          }
      }
      /// <summary> Длина поля адреса канала в байтах</summary>
      [DisplayName("B")]
      public byte B
      {
          get { return _b; }
          set
          {
              if (value < 1 || value > 2)
                  throw new ArgumentException();
              _b = value;
          }
      }
      /// <summary> Длина поля адреса объекта в байтах</summary>
      [DisplayName("C")]
      public byte C
      {
          get { return _c; }
          set
          {
              if (value < 1 || value > 3)
                  throw new ArgumentException();
              _c = value;
          }
      }

  }

    /// <summary>
    /// Конфигурация ЭНКС
    /// </summary>
    [DataContract]
    public class BradaliaConfiguration: DeviceConfiguration
    {
        private string _name;
        private byte _address;
        private BradaliaProtocol _protocol;
        /// <summary>
        /// Root of the nested IEC 101/104 settings tree; every wrapper from ComPort to t3
        /// dereferences it.
        /// </summary>
        private BradaliaProtocolsSettings _protocolsSettings;
        private BradaliaSynchMode _synchMode;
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
        public  BradaliaProtocol Protocol
        {
            get { return _protocol; }
            set
            {
                // Enum.IsDefined rejects integers cast to BradaliaProtocol that match no declared
                // member.
                if (!Enum.IsDefined(typeof(BradaliaProtocol), value))
                    throw new ArgumentException();
                _protocol = value;
            }
        }

        /// <summary>
        /// Адрес ЭНКС
        /// </summary>
        [DataMember]
        [DisplayName("Адрес")]
        public byte Address
        {
            get { return _address; }
            set 
            {
                // Accepts 1 to 254: Address = 0 or 255 throws ArgumentException and keeps the
                // previous value.
                if (value < 1 || value > 254)
                    throw new ArgumentException();
                _address = value; 
            }
        }

        /// <summary>
        /// Настройки протоколов МЭК101 и МЭК104
        /// </summary>
        [DataMember]
        [DisplayName("Настройки протоколов")]
        public BradaliaProtocolsSettings ProtocolsSettings
        {
            get { return _protocolsSettings; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("BradaliaProtocolsSettings");
                _protocolsSettings = value;
            }
        }

        /// <summary>Последовательный порт для МЭК101</summary>
        [DisplayName("COM порт")]
        public string ComPort
        {
            // ComPort, ComBaudrate and ComParity reach only the IEC 101 serial settings, whatever
            // Protocol is selected.
            get { return _protocolsSettings.Iec101.SerialConnection.Port; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("ComPort");
                _protocolsSettings.Iec101.SerialConnection.Port = value;
               
            }
        }

        /// <summary>Скорость передачи данных последовательного порта</summary>
        [DisplayName("COM скорость")]
        public int ComBaudrate
        {
            get { return _protocolsSettings.Iec101.SerialConnection.Baudrate; }
            set
            {
               
                // No check here; any int is handed to the nested Baudrate setter.
                _protocolsSettings.Iec101.SerialConnection.Baudrate = value;
            }
        }
        /// <summary>Четность передачи данных последовательного порта</summary>
        [DisplayName("COM четность")]
        public System.IO.Ports.Parity ComParity
        {
            get { return _protocolsSettings.Iec101.SerialConnection.Parity; }
            set
            {
                _protocolsSettings.Iec101.SerialConnection.Parity = value;
            }
        }

        /// <summary> Длина поля адреса ASDU в байтах </summary>
        [DisplayName("Asdu A")]
        public byte A
        {
            // Repeats the range check of BradaliaAsduSettings, so a bad value is refused here before
            // reaching the nested object.
            get { return _protocolsSettings.Iec101.Asdu.A; }
            set
            {
                if (value < 1 || value > 2)
                    throw new ArgumentException();
                _protocolsSettings.Iec101.Asdu.A = value;
            }
        }
        /// <summary> Длина поля адреса канала в байтах</summary>
        [DisplayName("Asdu B")]
        public byte B
        {
            get { return _protocolsSettings.Iec101.Asdu.B; }
            set
            {
                // Same 1 to 2 bound as the nested B setter; C below widens to 1 to 3.
                if (value < 1 || value > 2)
                    throw new ArgumentException();
                _protocolsSettings.Iec101.Asdu.B = value;
            }
        }
        /// <summary> Длина поля адреса объекта в байтах</summary>
        [DisplayName("Asdu C")]
        public byte C
        {
            get { return _protocolsSettings.Iec101.Asdu.C; }
            set
            {
                // 1 to 3 matches BradaliaAsduSettings.C, so values 0 and 4 throw before reaching
                // the nested object.
                if (value < 1 || value > 3)
                    throw new ArgumentException();
                _protocolsSettings.Iec101.Asdu.C = value;
            }
        }

        /// <summary>Порт EthernetConnection для МЭК104</summary>
        [DisplayName("Ethernet Порт")]
        public int EthernetPort
        {
            // EthernetPort and EthernetIp reach the IEC 104 connection object and are validated at
            // neither level; any int or string, null included, is stored.
            get { return _protocolsSettings.Iec104.EthernetConnection.Port; }
            set { _protocolsSettings.Iec104.EthernetConnection.Port = value; }
        }

        /// <summary>Ip adress EthernetConnection для МЭК104</summary>
        [DisplayName("Ethernet IP адрес")]
        public string EthernetIp
        {
            get { return _protocolsSettings.Iec104.EthernetConnection.Ip; }
            set { _protocolsSettings.Iec104.EthernetConnection.Ip = value; }
        }

        /// <summary>IEC104 k</summary>
        [DisplayName("IEC104 k")]
        public byte k 
        { 
            get 
            { 
                return _protocolsSettings.Iec104.Protocol104.k; 
            }

            set
            {
                // k and w accept 1 to 254, matching the nested BradaliaProtocol104Settings check.
                if (value < 1 || value > 254)
                    throw new ArgumentException();
                _protocolsSettings.Iec104.Protocol104.k = value;
            }
        }

        /// <summary>IEC104 w</summary>
        [DisplayName("IEC104 w")]
        public byte w 
        {
            get { return _protocolsSettings.Iec104.Protocol104.w; }
            set
            {
                if (value < 1 || value > 254)
                    throw new ArgumentException();
                _protocolsSettings.Iec104.Protocol104.w = value;
            }
        }

        /// <summary>IEC104 t1</summary>
        [DisplayName("IEC104 t1")]
        public ushort t1 
        {
            get { return _protocolsSettings.Iec104.Protocol104.t1; }
            set
            {
                // The bound is compared as int: 0 fails value < 1 and 65535 exceeds
                // ushort.MaxValue - 1 = 65534, so t1, t2 and t3 accept 1 to 65534.
                if (value < 1 || value > (ushort.MaxValue -1))
                    throw new ArgumentException();
                _protocolsSettings.Iec104.Protocol104.t1 = value;
            }
        }

        /// <summary>IEC104 t2</summary>
        [DisplayName("IEC104 t2")]
        public ushort t2 
        {
            get { return _protocolsSettings.Iec104.Protocol104.t2; }
            set
            {
                if (value < 1 || value > (ushort.MaxValue -1))
                    throw new ArgumentException();
                _protocolsSettings.Iec104.Protocol104.t2 = value; 
            }
        }

        /// <summary>IEC104 t3</summary>
        [DisplayName("IEC104 t3")]
        public ushort t3 
        {
            get { return _protocolsSettings.Iec104.Protocol104.t3; }
            set
            {
                if (value < 1 || value > (ushort.MaxValue -1))
                    throw new ArgumentException();
                _protocolsSettings.Iec104.Protocol104.t3 = value; 
            }
        }
        #endregion



        #region настройки режимов синхронизации

        /// <summary>
        /// Режим синхронизации
        /// </summary>
        [DataMember]
        [DisplayName("Настройки режима синхронизации")]
        public BradaliaSynchMode SynchMode
        {
            // Unlike Protocol, the mode is stored without an Enum.IsDefined check.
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
                // Refusing null keeps StartTime, Interval, Down and Up from dereferencing a
                // missing object.
                if (value == null)
                    throw new ArgumentNullException("timeSynchSettings");
                _timeSynchSettings = value;
            }
        }

        /// <summary>
        /// Время запуска синхронизации
        /// </summary>
        [DisplayName("Время пуска")]
        public TimeSpan StartTime
        {
            // StartTime and Interval write into PeriodicTime of the current timing object; neither
            // is range checked.
            get { return _timeSynchSettings.PeriodicTime.StartTime; }
            set { _timeSynchSettings.PeriodicTime.StartTime = value; }
        }

        /// <summary>
        /// Интервал временной синхронизации
        /// </summary>
        [DisplayName("Период времени")]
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
            // Down and Up share DifferenceTime; nothing here enforces any relation between them.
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
        #endregion



        /// <summary>
        /// ProtocolsSettings' constructor already builds the whole IEC 101/104 subtree, so
        /// InitializeDefaultValues can chain straight down it.
        /// </summary>
        public BradaliaConfiguration()
        {
            ProtocolsSettings = new BradaliaProtocolsSettings();

            TimeSynch = new TimeSynchSettings();
           
            InitializeDefaultValues();
        }

        /// <summary>
        /// Every default passes through a validating setter, so a default outside a nested range
        /// would make the constructor itself throw.
        /// </summary>
        private void InitializeDefaultValues()
        {
            Name = "ЭНКС";

            // 1 passes the 1 to 254 address check; IEC 101 is the initial protocol.
            Address = 1;
            Protocol = BradaliaProtocol.IEC101;

            // COM2 at 19200 baud with even parity for the IEC 101 line.
            ProtocolsSettings.Iec101.SerialConnection.Port = "COM2";
            ProtocolsSettings.Iec101.SerialConnection.Baudrate = 19200;
            ProtocolsSettings.Iec101.SerialConnection.Parity = System.IO.Ports.Parity.Even;

            // 2, 2 and 3 are the largest lengths the ASDU setters allow.
            ProtocolsSettings.Iec101.Asdu.A = 2; 
            ProtocolsSettings.Iec101.Asdu.B = 2; 
            ProtocolsSettings.Iec101.Asdu.C = 3; 

            ProtocolsSettings.Iec104.EthernetConnection.Ip = "127.0.0.1";
            ProtocolsSettings.Iec104.EthernetConnection.Port = 2404;

            // k 8 and w 12 pass the 1 to 254 check; t1, t2 and t3 of 15 pass the 1 to 65534 check.
            ProtocolsSettings.Iec104.Protocol104.k = 8;
            ProtocolsSettings.Iec104.Protocol104.w = 12; 
            ProtocolsSettings.Iec104.Protocol104.t1 = 15; 
            ProtocolsSettings.Iec104.Protocol104.t2 = 15; 
            ProtocolsSettings.Iec104.Protocol104.t3 = 15; 

            SynchMode = BradaliaSynchMode.Periodic;
            // Start at zero, a 30 s period, and Up and Down of 500 ms each.
            TimeSynch.PeriodicTime.StartTime = new TimeSpan(0, 0, 0, 0, 0);
            TimeSynch.PeriodicTime.Interval = new TimeSpan(0, 0, 0, 30, 0);
            TimeSynch.DifferenceTime.Up = new TimeSpan(0, 0, 0, 0, 500);
            TimeSynch.DifferenceTime.Down = new TimeSpan(0, 0, 0, 0, 500);
        }

    }
}
