// Stand-in for the Windows service manager (System.ServiceProcess.ServiceController) that the
// agent calls; used instead of the framework's System.ServiceProcess when building off Windows.
// A service is installed when its program <name>.exe sits in the agent's folder. It runs under
// mono-service, started from that folder with a copy of mono-service.exe placed there (so the
// service's StartupPath is its own folder); mono-service keeps the process id in <name>.lock.
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class ServiceController
    {
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        public string ServiceName { get; private set; }

        private string LockFile
        {
            get { return Path.Combine(Folder, ServiceName + ".lock"); }
        }

        private ServiceController(string serviceName)
        {
            ServiceName = serviceName;
        }

        public static ServiceController[] GetServices()
        {
            return Directory.GetFiles(Folder, "*.exe").Select(f => new ServiceController(Path.GetFileNameWithoutExtension(f))).ToArray();
        }

        /// <summary>
        /// Running while the lock file names a live process.
        /// </summary>
        public ServiceControllerStatus Status
        {
            get
            {
                int pid = ProcessId();
                return pid > 0 && Directory.Exists("/proc/" + pid) ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            }
        }

        public void Start()
        {
            string monoService = Path.Combine(Folder, "mono-service.exe");
            if (!File.Exists(monoService))
                File.Copy(Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "mono-service.exe"), monoService);
            var info = new ProcessStartInfo("mono", string.Format("mono-service.exe -l:{0}.lock {0}.exe", ServiceName))
            {
                WorkingDirectory = Folder,
                UseShellExecute = false
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process.Start(info);
        }

        /// <summary>
        /// SIGTERM makes mono-service call OnStop and exit.
        /// </summary>
        public void Stop()
        {
            int pid = ProcessId();
            if (pid > 0)
                Process.Start("kill", "-TERM " + pid).WaitForExit();
        }

        private int ProcessId()
        {
            int pid;
            return File.Exists(LockFile) && int.TryParse(File.ReadAllText(LockFile).Trim(), out pid) ? pid : 0;
        }
    }
}
