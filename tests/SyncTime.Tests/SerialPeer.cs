using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using Connection.ConnectionServices;
using Connection.Devices;
using Connection.Protocols;

namespace SyncTime.Tests
{
    /// <summary>
    /// A serial line for tests: a socat pty pair whose port end is linked as COMn in the current
    /// folder (Mono opens a port name as a path), and whose peer end stands for the device.
    /// Mono never raises SerialPort.DataReceived, so Pump calls SerialConnectionService's own
    /// handler for it whenever bytes wait on the port.
    /// </summary>
    public sealed class SerialPeer : IDisposable
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "synctime-pty");
        private readonly Process _socat;
        private readonly FileStream _peer;
        private volatile bool _stop;

        public SerialPeer(string port)
        {
            Directory.CreateDirectory(Dir);
            Environment.CurrentDirectory = Dir;
            File.Delete(Path.Combine(Dir, port));
            File.Delete(Path.Combine(Dir, port + "peer"));
            _socat = Process.Start(new ProcessStartInfo("socat", string.Format("pty,raw,echo=0,link={0} pty,raw,echo=0,link={0}peer", port)) { WorkingDirectory = Dir, UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(Path.Combine(Dir, port)) && File.Exists(Path.Combine(Dir, port + "peer"))); i++)
                Thread.Sleep(50);
            _peer = new FileStream(Path.Combine(Dir, port + "peer"), FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
        }

        public void Write(byte[] data)
        {
            _peer.Write(data, 0, data.Length);
            _peer.Flush();
        }

        /// <summary>Blocks until bytes come from the port; 0 once the pair is gone.</summary>
        public int Read(byte[] buffer)
        {
            try { return _peer.Read(buffer, 0, buffer.Length); }
            catch (IOException) { return 0; }
        }

        public static IConnectionService ServiceOf(Device device)
        {
            var protocol = (Protocol)typeof(Device).GetField("_protocol", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(device);
            return protocol.connectionService;
        }

        public static SerialPort PortOf(IConnectionService service)
        {
            return (SerialPort)typeof(SerialConnectionService).GetField("_port", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
        }

        public void Pump(IConnectionService service)
        {
            var port = PortOf(service);
            var received = typeof(SerialConnectionService).GetMethod("Received", BindingFlags.NonPublic | BindingFlags.Instance);
            new Thread(() =>
            {
                while (!_stop)
                {
                    try
                    {
                        if (port.IsOpen && port.BytesToRead > 0)
                            received.Invoke(service, new object[] { null, null });
                    }
                    catch { }
                    Thread.Sleep(5);
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _stop = true;
            try { _socat.Kill(); } catch { }
            _socat.WaitForExit(2000);
            try { _peer.Dispose(); } catch { }
        }
    }
}
