/*
 * Runs BkvThread against a GPS receiver simulated on a pty serial peer and checks what it logs.
 * Run builds the thread, takes its private device through reflection and attaches the peer to that
 * device's port. Test sentences are NMEA or TSIP bytes framed by FramingTests. The Russian
 * messages collected in _log show whether and when the PC clock was set. The tests cover threshold
 * and periodic modes, TSIP timing packets, a corrupted checksum, the synchronisation bound and
 * loss of the link after silence.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using Connection.Devices;
using SyncTimeDevices;
using SyncTimeDevices.Devices;
using Xunit;

namespace SyncTime.Tests
{
    /// <summary>
    /// БКВ: BkvThread, built from a configuration as SyncTimeBradaliaClass.Start builds it, reads
    /// a receiver simulated on the pty peer and sets the PC clock through the kernel32 stand-in.
    /// </summary>
    public class BkvTests
    {
        /// <summary>
        /// Filled from the thread's log events on its own thread while the test reads it, so it is
        /// a concurrent queue.
        /// </summary>
        private readonly ConcurrentQueue<string> _log = new ConcurrentQueue<string>();

        private static BkvConfiguration Config(BkvProtocol protocol, BkvSynchMode mode)
        {
            var config = new BkvConfiguration { Name = "GPS1", Protocol = protocol, SynchMode = mode };
            // Must match the port name each test's SerialPeer opens.
            config.ComPort = "COM4";
            return config;
        }

        private BkvThread Run(BkvConfiguration config, SerialPeer peer)
        {
            var thread = new BkvThread(config);
            thread.LogNotify += (o, m) => _log.Enqueue(m.Message);
            thread.LogError += (o, m) => _log.Enqueue("ERROR " + m.Message);
            thread.Run();
            // The device exists only after Run, so the peer can be attached to its port only at
            // this point.
            var bkv = (Device)typeof(BkvThread).GetField("bkv", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(thread);
            peer.Pump(SerialPeer.ServiceOf(bkv));
            return thread;
        }

        private int Count(string text)
        {
            return _log.Count(m => m.Contains(text));
        }

        private static byte[] Zda(DateTime t)
        {
            return FramingTests.Nmea(string.Format("GPZDA,{0:HHmmss.ff},{0:dd},{0:MM},{0:yyyy},00,00", t));
        }

        private static byte[] Gga(DateTime t)
        {
            return FramingTests.Nmea(string.Format("GPGGA,{0:HHmmss.ff},5540.000,N,03730.000,E,1,08,0.9,150.0,M,14.0,M,,", t));
        }

        /// <summary>
        /// Prefix of the success message; the received UTC time and the shift follow it.
        /// </summary>
        private const string Synchronized = "Время ПК синхронизировано от БКВ(GPS1), полученное время UTC: ";

        [Fact]
        public void NmeaThresholdSetsOnlyTimesOutsideTheBounds()
        {
            using (var peer = new SerialPeer("COM4"))
            {
                BkvThread thread = Run(Config(BkvProtocol.nmea, BkvSynchMode.Threshold), peer);
                // An hour off is outside the thresholds, so this first ZDA sets the clock. The
                // link message is the first entry logged.
                DateTime off = DateTime.UtcNow.AddHours(-1);
                peer.Write(Zda(off));
                Assert.True(Wait.For(() => Count(Synchronized) == 1, 3000), string.Join("\n", _log));
                Assert.Equal("Связь с БКВ(GPS1) установлена", _log.First());
                Assert.Contains(Synchronized + off.ToString("HH:mm:ss") + ", сдвиг: ", _log.Last());

                // GGA also carries time: 5 minutes ahead gives a second set.
                peer.Write(Gga(DateTime.UtcNow.AddMinutes(5)));
                Assert.True(Wait.For(() => Count(Synchronized) == 2, 3000));
                peer.Write(Zda(DateTime.UtcNow));
                peer.Write(Gga(DateTime.UtcNow));
                // Up-to-date ZDA and GGA must not set the clock. A ZDA 2 h off with one byte near
                // its end altered must be rejected, so the count stays at 2 and the link message
                // is logged once.
                byte[] wrongSum = Zda(DateTime.UtcNow.AddHours(2));
                wrongSum[wrongSum.Length - 3] ^= 0x01;
                peer.Write(wrongSum);
                Thread.Sleep(800);
                Assert.Equal(2, Count(Synchronized));
                Assert.Equal(1, Count("установлена"));
                thread.Stop();
            }
        }

        [Fact]
        public void NmeaPeriodicSetsAfterStartAndEachInterval()
        {
            using (var peer = new SerialPeer("COM4"))
            {
                BkvConfiguration config = Config(BkvProtocol.nmea, BkvSynchMode.Periodic);
                // The first set is due at 400 + 800 = 1200 ms; the check uses 1150 to allow for
                // the 100 ms polling. Within 2900 ms, slots at 1200, 2000 and 2800 ms give 2 or 3
                // sets.
                config.StartTime = TimeSpan.FromMilliseconds(400);
                config.Interval = TimeSpan.FromMilliseconds(800);
                DateTime start = DateTime.UtcNow;
                BkvThread thread = Run(config, peer);
                DateTime first = DateTime.MinValue;
                while (DateTime.UtcNow - start < TimeSpan.FromMilliseconds(2900))
                {
                    // A fresh ZDA every 100 ms means a sentence is always at hand when a slot
                    // comes. first records when the first set was seen.
                    peer.Write(Zda(DateTime.UtcNow));
                    Thread.Sleep(100);
                    if (first == DateTime.MinValue && Count(Synchronized) > 0)
                        first = DateTime.UtcNow;
                }
                thread.Stop();
                Assert.True(first - start > TimeSpan.FromMilliseconds(1150), "set before StartTime + Interval");
                Assert.InRange(Count(Synchronized), 2, 3);
            }
        }

        [Fact]
        public void TsipTimingPacketsGiveUtcTime()
        {
            using (var peer = new SerialPeer("COM4"))
            {
                BkvThread thread = Run(Config(BkvProtocol.tsip, BkvSynchMode.Threshold), peer);
                // With flags 0x01 the packet sets the clock to 01:02:03. The later packet with
                // flags 0x04 must not set it.
                peer.Write(PrimaryTiming(new DateTime(2026, 12, 14, 1, 2, 3), 0x01));
                Assert.True(Wait.For(() => Count(Synchronized + "01:02:03") == 1, 3000));

                // 0x41: week 2320 (0x0910, a stuffed DLE on the line), 2 s into the week, UTC offset 18 s.
                peer.Write(FramingTests.Tsip(new byte[] { 0x41 }.Concat(FramingTests.BigEndian(BitConverter.GetBytes(3700f))).Concat(new byte[] { 0x09, 0x10 }).Concat(FramingTests.BigEndian(BitConverter.GetBytes(18f))).ToArray()));
                // The 0x41 packet gives the second set, at 01:01:22.
                Assert.True(Wait.For(() => Count(Synchronized + "01:01:22") == 1, 3000));

                peer.Write(PrimaryTiming(new DateTime(2026, 12, 14, 5, 6, 7), 0x04));
                Thread.Sleep(800);
                Assert.Equal(0, Count(Synchronized + "05:06:07"));
                Assert.Equal(2, Count(Synchronized));
                thread.Stop();
            }
        }

        /// <summary>
        /// Builds the TSIP 0x8F 0xAB packet from fixed bytes and the given flags, followed by
        /// seconds, minutes, hours, day, month and a two-byte year with the high byte first.
        /// </summary>
        internal static byte[] PrimaryTiming(DateTime t, byte flags)
        {
            return FramingTests.Tsip(0x8F, 0xAB, 0, 1, 2, 3, 0x09, 0x92, 0, 18, flags,
                (byte)t.Second, (byte)t.Minute, (byte)t.Hour, (byte)t.Day, (byte)t.Month, (byte)(t.Year >> 8), (byte)t.Year);
        }

        [Fact]
        public void SynchBoundRefusesLargeDifferenceAndSilenceLosesTheLink()
        {
            using (var peer = new SerialPeer("COM4"))
            {
                BkvConfiguration config = Config(BkvProtocol.nmea, BkvSynchMode.Threshold);
                // With the bound on, a 2 h difference exceeds 30 minutes, so it is refused and
                // logged instead of set.
                config.UseSynchBound = true;
                config.SynchBound = TimeSpan.FromMinutes(30);
                BkvThread thread = Run(config, peer);
                peer.Write(Zda(DateTime.UtcNow.AddHours(-2)));
                Assert.True(Wait.For(() => Count("Время ПК не синхронизировано (разница времени от БКВ(GPS1) превышает заданный интервал") == 1, 3000));
                Assert.Equal(0, Count(Synchronized));
                // No more data comes. The loss of the link must not be logged within 6.5 s but
                // must be logged within the next 2.5 s, which places its timeout in that window.
                Assert.False(Wait.For(() => Count("Связь с БКВ(GPS1) потеряна") == 1, 6500));
                Assert.True(Wait.For(() => Count("Связь с БКВ(GPS1) потеряна") == 1, 2500));
                thread.Stop();
            }
        }
    }
}
