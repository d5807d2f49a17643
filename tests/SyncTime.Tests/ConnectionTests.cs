using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Connection.Connection;
using Connection.ConnectionServices;
using Xunit;

namespace SyncTime.Tests
{
    /// <summary>
    /// The serial and TCP-client transports as a caller uses them: loopback and the pty stand-in.
    /// </summary>
    public class ConnectionTests
    {
        /// <summary>
        /// Subscribes before any call so every ConnectionEvent message is kept in order.
        /// </summary>
        private static List<string> Messages(ConnectionService service)
        {
            var messages = new List<string>();
            service.ConnectionEvent += (o, e) => messages.Add(e.Message);
            return messages;
        }

        [Fact]
        public void TcpClientConnectsWritesReadsWholeCountAndCloses()
        {
            // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var client = new TcpIPClientConnectionService();
            client.SetConnectionSettings(new TcpIPClientConnection { IPAddress = IPAddress.Loopback, Port = port });
            Assert.True(client.IsReady);
            Assert.Equal(ConnectionType.TcpIPClient, ((IConnectionSettings)new TcpIPClientConnection()).ConnectionType);

            // The accept is pending before Write connects, and its Result is taken afterwards.
            var accept = listener.AcceptTcpClientAsync();
            client.Write(new byte[] { 1, 2, 3, 4 });   // Write before Open connects first
            Assert.True(client.IsOpen);
            using (TcpClient peer = accept.Result)
            {
                NetworkStream stream = peer.GetStream();
                var got = new byte[4];
                int n = 0;
                while (n < 4) n += stream.Read(got, n, 4 - n);
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, got);

                // Two writes 200 ms apart: Read(5) must wait for the whole count instead of
                // returning the first 2 bytes.
                new Thread(() => { stream.Write(new byte[] { 5, 6 }, 0, 2); Thread.Sleep(200); stream.Write(new byte[] { 7, 8, 9 }, 0, 3); }).Start();
                Assert.Equal(new byte[] { 5, 6, 7, 8, 9 }, client.Read(5));

                client.Close();
                Assert.False(client.IsOpen);
            }
            // the same service connects again after Close
            accept = listener.AcceptTcpClientAsync();
            client.Open();
            Assert.True(client.IsOpen);
            accept.Result.Close();
            client.Close();
            listener.Stop();
        }

        [Fact]
        public void TcpReadThatThePeerClosesIsATimeout()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new TcpIPClientConnectionService();
            client.SetConnectionSettings(new TcpIPClientConnection { IPAddress = IPAddress.Loopback, Port = ((IPEndPoint)listener.LocalEndpoint).Port });
            client.Open();
            TcpClient peer = listener.AcceptTcpClient();
            // The peer sends 1 of the 3 bytes asked for and then closes. The end of the stream is
            // reported as a TimeoutException, not as a short array.
            new Thread(() => { peer.GetStream().Write(new byte[] { 1 }, 0, 1); Thread.Sleep(200); peer.Close(); }).Start();
            var e = Assert.Throws<TimeoutException>(() => client.Read(3));
            Assert.Contains("Превышено время ожидания", e.Message);
            listener.Stop();
        }

        [Fact]
        public void SettingsAreRefusedWhenMissingInvalidOrLinkOpen()
        {
            var tcp = new TcpIPClientConnectionService();
            var messages = Messages(tcp);
            tcp.SetConnectionSettings(null);
            // A port without an address and an address without a port are both refused.
            tcp.SetConnectionSettings(new TcpIPClientConnection { Port = 2404 });
            tcp.SetConnectionSettings(new TcpIPClientConnection { IPAddress = IPAddress.Loopback });
            Assert.False(tcp.IsReady);
            Assert.Equal(new[] { "Настройки соединения не заданы", "Настройки заданы неверно", "Настройки заданы неверно" }, messages.ToArray());

            var serial = new SerialConnectionService();
            messages = Messages(serial);
            // Both are refused: the name ttyS0 and a zero baud rate.
            serial.SetConnectionSettings(new SerialConnection { PortName = "ttyS0", BaudRate = 9600 });
            serial.SetConnectionSettings(new SerialConnection { PortName = "COM4", BaudRate = 0 });
            Assert.False(serial.IsReady);
            Assert.Equal(new[] { "Настройки заданы неверно", "Настройки заданы неверно" }, messages.ToArray());

            // COM4 can be opened only while the peer exists.
            using (new SerialPeer("COM4"))
            {
                serial.SetConnectionSettings(new SerialConnection { PortName = "COM4", BaudRate = 9600, Parity = Parity.None });
                Assert.True(serial.IsReady);
                serial.Open();
                Assert.True(serial.IsOpen);
                // Settings are refused while the link is open, and the earlier ones are kept.
                serial.SetConnectionSettings(new SerialConnection { PortName = "COM9", BaudRate = 9600 });
                Assert.Equal("Нельзя применить настройки к открытому соединению", messages[messages.Count - 1]);
                serial.Close();
                serial.Open();   // reopens COM4: the refused COM9 was not taken
                Assert.True(serial.IsOpen);
                Assert.Equal("COM4", SerialPeer.PortOf(serial).PortName);
                serial.Close();
            }
        }

        [Fact]
        public void SerialOpensTheConfiguredPortAndWritesToThePeer()
        {
            using (var peer = new SerialPeer("COM4"))
            {
                var serial = new SerialConnectionService();
                var messages = Messages(serial);
                serial.SetConnectionSettings(new SerialConnection { PortName = "COM4", BaudRate = 19200, Parity = Parity.Even });
                serial.Open();
                Assert.True(serial.IsOpen);
                Assert.Equal(19200, SerialPeer.PortOf(serial).BaudRate);
                Assert.Equal(Parity.Even, SerialPeer.PortOf(serial).Parity);
                serial.Write(new byte[] { 0x10, 0x49, 0x01, 0x4A, 0x16 });
                var got = new List<byte>();
                var buffer = new byte[16];
                while (got.Count < 5)
                {
                    int n = peer.Read(buffer);
                    if (n == 0) break;
                    for (int i = 0; i < n; i++) got.Add(buffer[i]);
                }
                Assert.Equal(new byte[] { 0x10, 0x49, 0x01, 0x4A, 0x16 }, got.ToArray());
                // a read that gets fewer bytes than asked ends at the port's read timeout and is reported
                SerialPeer.PortOf(serial).ReadTimeout = 300;
                peer.Write(new byte[] { 0x10, 0x0B });
                Thread.Sleep(100);
                // Missing bytes come back as zeros, the array keeps the length asked, and one
                // message reports the shortfall.
                Assert.Equal(new byte[] { 0x10, 0x0B, 0, 0, 0 }, serial.Read(5));
                serial.Close();
                Assert.Equal("Превышено время ожидания, получено 2 байт из 5", Assert.Single(messages));

                var missing = new SerialConnectionService();
                messages = Messages(missing);
                // COM7 has no peer: Open fails without throwing, logs a message and leaves the
                // port closed.
                missing.SetConnectionSettings(new SerialConnection { PortName = "COM7", BaudRate = 9600 });
                missing.Open();
                Assert.False(missing.IsOpen);
                Assert.StartsWith("Невозможно открыть порт: ", Assert.Single(messages));
            }
        }
    }
}
