// Stand-in for the WMI classes of System.Management that SystemInfo.GetId calls; used instead of
// the framework's System.Management when building off Windows, where WMI does not exist.
// It knows one processor, whose id is derived from this machine's /etc/machine-id, so it is
// stable for the machine.
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        public ManagementObjectSearcher(string queryString)
        {
        }

        public ManagementObject[] Get()
        {
            string machineId = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
            byte[] hash = SHA256.Create().ComputeHash(Encoding.ASCII.GetBytes(machineId));
            return new[] { new ManagementObject(BitConverter.ToString(hash, 0, 8).Replace("-", "")) };
        }
    }

    public class ManagementObject
    {
        private readonly string _processorId;

        public ManagementObject(string processorId)
        {
            _processorId = processorId;
        }

        public object this[string propertyName]
        {
            get { return propertyName == "processorId" ? _processorId : null; }
        }
    }
}
