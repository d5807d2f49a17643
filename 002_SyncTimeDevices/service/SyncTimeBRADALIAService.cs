using System.ServiceProcess;
using SyncTimeDevices;

namespace SyncTimeBRADALIA
{
    /// <summary>
    /// Служба Windows SyncTimeBRADALIA: запускает и останавливает SyncTimeBradaliaClass.
    /// </summary>
    public class SyncTimeBRADALIAService : ServiceBase
    {
        private SyncTimeBradaliaClass _syncTime;

        public SyncTimeBRADALIAService()
        {
            ServiceName = "SyncTimeBRADALIA";
        }

        protected override void OnStart(string[] args)
        {
            _syncTime = new SyncTimeBradaliaClass();
            // Файл настроек не найден или не корректен - служба останавливает себя.
            _syncTime.StopService += (o, e) => Stop();
            _syncTime.Start();
        }

        protected override void OnStop()
        {
            _syncTime.Stop();
        }

        static void Main()
        {
            ServiceBase.Run(new SyncTimeBRADALIAService());
        }
    }
}
