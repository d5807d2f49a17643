/*
 * Runs a time synchronization service. Start prepares the log file, checks the activation key,
 * reads SynchTimeConfig.json into a configuration, then creates and starts one device object for
 * each Bradalia entry and one for each Bkv entry. Log events from every device are routed through
 * notify and error into the one shared ESLog. Stop halts whichever devices exist and null-checks
 * the arrays and their elements, so it works even if Start returned early. Two small settings
 * classes hold time span bounds with display names for property editing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Management;
using System.Windows.Forms;
using System.Runtime.Serialization.Json;
using System.ComponentModel;
using Connection.Protocols.ProtocolEventArgs;
using SyncTimeDevices.Devices;
using Zalvivia.Logs;

namespace SyncTimeDevices
{
    /// <summary>
    /// Holds the lower and upper desynchronization bounds as plain time spans, with no relation
    /// enforced between them.
    /// </summary>
    public class DifferenceTimeSettings
    {
        TimeSpan _down;

        TimeSpan _up;

        [DisplayName("Нижняя граница рассинхронизации")]
        public TimeSpan Down
        {
            get { return _down; }
            set { _down = value; }
        }

        [DisplayName("Верхняя граница рассинхронизации")]
        public TimeSpan Up
        {
            get { return _up; }
            set { _up = value; }
        }

    }

    /// <summary>
    /// Dead zone interval plus a flag saying whether to apply it; the two are stored independently.
    /// </summary>
    public class SynchBoundTimeSettings
    {
        bool _useSynchBound;

        TimeSpan _interval;

        [DisplayName("Зона нечувствительности")]
        public TimeSpan Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        [DisplayName("Использовать зону нечувствительности")]
        public bool UseSynchBound
        {
            get { return _useSynchBound; }
            set { _useSynchBound = value; }
        }

    }
    
    public class SyncTimeBradaliaClass
    {
        /// <summary>
        /// Replaced by the deserialized object in InitSettings; if loading fails, Start returns
        /// before this default instance is read.
        /// </summary>
        SynchTimeConfiguration config = new SynchTimeConfiguration();

        ESLog _log = new Zalvivia.Logs.ESLog();

        Bradalia[] bradaliaArray;

        BkvThread[] bkvThreads;

        BradaliaConfiguration[] bradaliaConfig;

        BkvConfiguration[] bkvConfig;
        
        /// <summary>
        /// Raised with null sender and null args when the settings file cannot be opened or parsed,
        /// so a host can stop the service.
        /// </summary>
        public EventHandler StopService;

        public void Start()
        {
            bool res = InitLog();
            // A failed activation check ends Start before any device is created, leaving the
            // arrays null for Stop to skip.
            if (!res) return;
            res = InitSettings();
            if (!res) return;
            bradaliaConfig = config.BradaliaConfigurations;
            bkvConfig = config.BkvConfigurations;
            bradaliaArray = new Bradalia[bradaliaConfig.Length];
            bkvThreads = new BkvThread[bkvConfig.Length];

            for (int i = 0; i < bradaliaConfig.Length;i++)
            {
                // The IEC101 protocol maps to a Bradalia101 instance, and IEC101 is the only value
                // the enum defines.
                if (bradaliaConfig[i].Protocol == BradaliaProtocol.IEC101)
                    bradaliaArray[i] = new Bradalia101(bradaliaConfig[i]);
                // All devices log into the same ESLog, so their messages interleave in one file.
                bradaliaArray[i].LogError += (o, m) => error(m);
                bradaliaArray[i].LogNotify += (o, m) => notify(m);
                bradaliaArray[i].Start();
            }
            // Bkv workers are started after all Bradalia devices, each in configuration order.
            for (int i = 0; i < bkvConfig.Length; i++)
            {
                bkvThreads[i] = new BkvThread(bkvConfig[i]);
                bkvThreads[i].LogError += (o, m) => error(m);
                bkvThreads[i].LogNotify += (o, m) => notify(m);
                bkvThreads[i].Run();
            }
            _log.AddNotification("Служба запущена");
        }

        public void Stop()
        {
            _log.AddNotification("Остановка службы...");
            // The null checks let Stop run after a Start that returned early, when the arrays were
            // never allocated.
            if (bradaliaConfig != null)
                for (int i = 0; i < bradaliaConfig.Length; i++)
                {
                    if (bradaliaArray[i] != null)
                        bradaliaArray[i].Stop();
                }
            if (bkvConfig != null)
                for (int i = 0; i < bkvConfig.Length; i++)
                {
                    if (bkvThreads[i] != null)
                        bkvThreads[i].Stop();
                }
            _log.AddNotification("Служба остановлена");
        }
        
        bool InitLog()
        {
            // Creates an empty log.txt next to the executable if it is missing, before ESLog is
            // pointed at it.
            if (!File.Exists(Application.StartupPath + "\\log.txt"))
            {
                using (StreamWriter sw = new StreamWriter(Application.StartupPath + "\\log.txt")) sw.Close();
            }
            _log.LogFileName = Application.StartupPath + "\\log.txt";
            _log.MaxSize = 200000;
            _log.AddNotification("Запуск службы...");
            // Compares the first line of Serial.txt with a key derived from the processor id. On a
            // mismatch an error is logged and startup ends.
            bool b=SystemInfo.GetSecurityInfo();
            if(b==false)
            {
                _log.AddError("Служба запущена! Функционал ограничен!");
                return false;
            }
            return true;
        }

        bool InitSettings()
        {
            FileStream file;
            byte[] JsonArray;
            // If the file cannot be opened, the error is logged, StopService is raised if anyone
            // subscribed, and startup aborts.
            try { file = File.OpenRead(Application.StartupPath+"\\SynchTimeConfig.json"); }
            catch { _log.AddError("Файл настроек SynchTimeConfig.json не найден"); if (StopService != null) StopService(null, null); return false; }
            try
            {
                // The whole file is loaded into a buffer sized from its length, then deserialized
                // from a MemoryStream.
                JsonArray = new byte[file.Length];
                file.Read(JsonArray, 0, (int)file.Length);
                file.Close();
                using (MemoryStream ms = new MemoryStream(JsonArray))
                {
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(SynchTimeConfiguration));
                    ms.Position = 0;
                    // Any exception while reading or parsing goes to the catch below, which logs
                    // it, raises StopService and returns false.
                    config = (SynchTimeConfiguration)serializer.ReadObject(ms);
                }
            }
            catch { _log.AddError("Файл настроек SynchTimeConfig.json не корректен"); if (StopService != null) StopService(null, null); return false; }
            return true;
        }

        void notify(MessageEventArgs notify)
        {
            _log.AddNotification(notify.Message);
        }
        void error(MessageEventArgs error)
        {
            _log.AddError(error.Message);
        }
    }
}
