/*
 * Defines the nested protocol settings beneath BradaliaConfiguration. BradaliaProtocolsSettings
 * owns one IEC 101 and one IEC 104 object. The IEC 101 object owns serial and ASDU settings; the
 * IEC 104 object owns Ethernet and k/w/t settings. Each container builds its children in its
 * constructor by direct field assignment and refuses null through its setters, so the chain from
 * the root to the leaves stays populated. Value checks live only in the leaves: k and w accept 1
 * to 254, t1–t3 accept 1 to 65534, and the Ethernet port and address accept anything.
 */
using System;
using System.ComponentModel;

namespace SyncTimeDevices
{
/// <summary> Настройки МЭК-104 </summary>
public class BradaliaProtocol104Settings
{
    /// <summary>
    /// These backing fields start at 0, a value every setter below rejects, so a new instance holds
    /// them only until assigned.
    /// </summary>
    private byte _k;
    private byte _w;
    private ushort _t1;
    private ushort _t2;
    private ushort _t3;


    /// <summary>k</summary>
    [DisplayName("k")]
    public byte k
    {
        get { return _k; }
        set
        {
            // Rejects 0 and 255; for example k = 255 throws ArgumentException and leaves _k
            // unchanged.
            if (value < 1 || value > 254)
                throw new ArgumentException();
            _k = value;
        }
    }
    /// <summary>w</summary>
    [DisplayName("w")]
    public byte w
    {
        get { return _w; }
        set
        {
            if (value < 1 || value > 254)
                throw new ArgumentException();
            _w = value;
        }
    }
    /// <summary>t1</summary>
    [DisplayName("t1")]
    public ushort t1
    {
        get { return _t1; }
        set
        {
            // Compared in int, so value 65535 exceeds ushort.MaxValue - 1 = 65534 and throws, as
            // does 0.
            if (value < 1 || value > (ushort.MaxValue - 1))
                throw new ArgumentException();
            _t1 = value;
        }
    }
    /// <summary>t2</summary>
    [DisplayName("t2")]
    public ushort t2
    {
        get { return _t2; }
        set
        {
            if (value < 1 || value > (ushort.MaxValue - 1))
                throw new ArgumentException();
            _t2 = value;
        }
    }
    /// <summary>t3</summary>
    [DisplayName("t3")]
    public ushort t3
    {
        get { return _t3; }
        set
        {
            if (value < 1 || value > (ushort.MaxValue - 1))
                throw new ArgumentException();
            _t3 = value;
        }
    }
}

    /// <summary> Настройки МЭК-101 </summary>
	public class BradaliaIec101Settings
	{
		/// <summary>
		/// Created in the constructor; replacing it through SerialConnection changes what
		/// BradaliaConfiguration's Com* wrappers read.
		/// </summary>
		private SerialConnectionSettings _serialConnectionSettings;
		private BradaliaAsduSettings _asduSettings;

        /// <summary>Настройки последовательного соединения</summary>
        [DisplayName("Настройки последовательного порта")]
        public SerialConnectionSettings SerialConnection
        {
            get { return _serialConnectionSettings; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("SerialConnectionSettings");
                _serialConnectionSettings = value;
            }
        }

		/// <summary>Настройки Asdu</summary>
		[DisplayName("Настройки ASDU")]
		public BradaliaAsduSettings Asdu
		{
			get { return _asduSettings; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("AsduSettings");
				_asduSettings = value;
			}
		}

        /// <summary>
        /// Builds fresh serial and ASDU objects, the ASDU lengths still 0 until a caller sets them.
        /// </summary>
        public BradaliaIec101Settings()
		{
			_serialConnectionSettings = new SerialConnectionSettings();
			_asduSettings = new BradaliaAsduSettings();
		}
	}
    /// <summary> Настройки МЭК-104 </summary>
    public class BradaliaIec104Settings
	{
		/// <summary>
		/// Built in the constructor; setters throw ArgumentNullException on null, so chained access
		/// from BradaliaConfiguration stays valid.
		/// </summary>
		private BradaliaEthernetConnectionSettings _ethernetConnectionSettings;
        private BradaliaProtocol104Settings _protocolSettings;

        /// <summary>Настройки сетевого соединения</summary>
        [DisplayName("Настройки ethernet порта")]
        public BradaliaEthernetConnectionSettings EthernetConnection
        {
            get { return _ethernetConnectionSettings; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("EthernetConnectionSettings");
                _ethernetConnectionSettings = value;
            }
        }

        /// <summary>Настройки протокола iec104</summary>
        [DisplayName("Настройки МЭК104")]
        public BradaliaProtocol104Settings Protocol104
        {
            get { return _protocolSettings; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Protocol104Settings");
                _protocolSettings = value;
            }
        }

        /// <summary>
        /// Builds fresh Ethernet and IEC 104 parameter objects, so EthernetConnection and
        /// Protocol104 are usable right after construction.
        /// </summary>
        public BradaliaIec104Settings()
		{
			_ethernetConnectionSettings = new BradaliaEthernetConnectionSettings();
			_protocolSettings = new BradaliaProtocol104Settings();
		}
	}

    /// <summary> Настройки протоколов МЭК-101 и МЭК-104 </summary>
    public class BradaliaProtocolsSettings
	{
		private BradaliaIec101Settings _iec101settings;
		private BradaliaIec104Settings _iec104settings;

        /// <summary>Настройки протокола iec101</summary>
        [DisplayName("Настройки МЭК101")]
        public BradaliaIec101Settings Iec101
        {
            get { return _iec101settings; }
            set
            {
                // Replacing the IEC 101 object swaps its whole subtree; wrappers in
                // BradaliaConfiguration then reach the new object's serial and ASDU values.
                if (value == null)
                    throw new ArgumentNullException("Iec101Settings");

                _iec101settings = value;
            }
        }

        /// <summary>Настройки протокола iec104</summary>
        [DisplayName("Настройки МЭК104")]
        public BradaliaIec104Settings Iec104
        {
            get { return _iec104settings; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Iec104Settings");

                _iec104settings = value;
            }
        }

        /// <summary>
        /// Each protocol object's constructor builds its own children, so one call yields a
        /// complete tree.
        /// </summary>
        public BradaliaProtocolsSettings()
        {
            _iec101settings = new BradaliaIec101Settings();
            _iec104settings = new BradaliaIec104Settings();
        }
    }

    /// <summary>Настройки сетевого соединения</summary>
    public class BradaliaEthernetConnectionSettings
    {
        /// <summary>
        /// Neither field is validated: Port takes any int and Ip any string, null included.
        /// </summary>
        private string _ip;
        private int _port;

        /// <summary>Номер порта</summary>
        [DisplayName("Порт")]
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }
        /// <summary>IP-адрес</summary>
        [DisplayName("IP адрес")]
        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
    }
}
