/*
 * Runs Bradalia101 against an ЭНКС device simulated on a pty peer. A background thread reads the
 * program's bytes, cuts them into FT1.2 frames with FT12Packet.AnalyzePacket, records each frame
 * with its arrival time and writes back whatever the test's answer function returns. Tests then
 * check the order of function codes, the CP56Time2a time in the sync command against its arrival,
 * the ASDU layout, the threshold decisions and resending while the device stays silent.
 * StartSlotSoon places a periodic slot about 1.5 s ahead on a 10 s grid.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Connection.Protocols;
using Connection.Protocols.FT12;
using Connection.Protocols.IEC101;
using SyncTimeDevices;
using SyncTimeDevices.Devices;
using Xunit;

namespace SyncTime.Tests
{
    /// <summary>
    /// ЭНКС: Bradalia101, built from a configuration as SyncTimeBradaliaClass.Start builds it,
    /// drives IEC101 over FT1.2 against a device simulated on the pty peer.
    /// </summary>
    public class Bradalia101Tests
    {
        /// <summary>
        /// Both queues are filled from the reader thread and the device's events while the test
        /// reads them.
        /// </summary>
        private readonly ConcurrentQueue<string> _log = new ConcurrentQueue<string>();
        /// <summary>Every frame from the program, with the time it arrived.</summary>
        private readonly ConcurrentQueue<Tuple<DateTime, FT12Packet>> _frames = new ConcurrentQueue<Tuple<DateTime, FT12Packet>>();

        private static BradaliaConfiguration Config(BradaliaSynchMode mode)
        {
            var config = new BradaliaConfiguration { Name = "ENKS1", Address = 5, SynchMode = mode };
            // Must match the port the test's SerialPeer opens.
            config.ComPort = "COM2";
            return config;
        }

        /// <summary>
        /// Starts Bradalia101 and a device that answers each frame with what answer returns
        /// (null: no answer).
        /// </summary>
        private Bradalia101 Start(BradaliaConfiguration config, SerialPeer peer, Func<FT12Packet, byte[]> answer)
        {
            var device = new Bradalia101(config);
            device.LogNotify += (o, m) => _log.Enqueue(m.Message);
            device.LogError += (o, m) => _log.Enqueue("ERROR " + m.Message);
            new Thread(() =>
            {
                var buffer = new byte[256];
                // pending keeps the bytes of a frame split across reads. Full or Over means a
                // whole frame of result.length bytes starts the buffer; it is cut off and answered
                // before the rest is analysed again.
                var pending = new List<byte>();
                int n;
                while ((n = peer.Read(buffer)) > 0)
                {
                    pending.AddRange(buffer.Take(n));
                    PacketResult result;
                    while ((result = FT12Packet.AnalyzePacket(pending.ToArray())).result == AnalyzePacketResult.Full || result.result == AnalyzePacketResult.Over)
                    {
                        var frame = new FT12Packet(pending.Take(result.length).ToArray());
                        pending.RemoveRange(0, result.length);
                        _frames.Enqueue(Tuple.Create(DateTime.UtcNow, frame));
                        byte[] reply = answer(frame);
                        if (reply != null)
                            peer.Write(reply);
                    }
                }
            }) { IsBackground = true }.Start();
            // The reader is already running when Start sends the first request.
            device.Start();
            peer.Pump(SerialPeer.ServiceOf(device));
            return device;
        }

        private static byte[] Ack()
        {
            // Ack and NoData differ only in function code, 0 against 9; both come from address 5
            // with no user data.
            return new FT12Packet(new ControlByte(false, 0), 5).GetBytes();
        }

        private static byte[] NoData()
        {
            return new FT12Packet(new ControlByte(false, 9), 5).GetBytes();
        }

        private static byte[] ClockAsdu(Asdu.CaseOfTransmition cot, DateTime deviceTime)
        {
            // A SynchronizationCommand ASDU with the given cause, address 5 and the device time,
            // sent in a frame with function code 8.
            byte[] asdu = new Asdu(Asdu.TypeIdentification.SynchronizationCommand, cot, 5, new Timestamp(deviceTime).GetBytes()).GetBytes();
            return new FT12Packet(new ControlByte(false, 8), 5, asdu).GetBytes();
        }

        private static int Function(FT12Packet frame)
        {
            return frame.controlByte.FunctionCode;
        }

        /// <summary>The sync command's CP56Time2a less the time the frame arrived.</summary>
        private static TimeSpan SyncOffset(Tuple<DateTime, FT12Packet> sync)
        {
            byte[] data = sync.Item2.userData;
            // The time is read from the last 7 bytes of the user data.
            return new Timestamp(data, data.Length - 7).DateTime - sync.Item1;
        }

        private static void StartSlotSoon(BradaliaConfiguration config)
        {
            config.Interval = TimeSpan.FromSeconds(10);
            // Example: at 12:00:03.2 UTC, TimeOfDay + 1.5 s is 43204.7 s. Taken modulo 10 s, this
            // gives a StartTime of 4.7 s, so the next slot on the 10 s grid is 12:00:04.7, 1.5 s
            // from now.
            config.StartTime = TimeSpan.FromTicks((DateTime.UtcNow.TimeOfDay + TimeSpan.FromSeconds(1.5)).Ticks % config.Interval.Ticks);
        }

        [Fact]
        public void PeriodicReadsOldDataThenSendsFreshTimeWithTheSettingsAsduLengths()
        {
            using (var peer = new SerialPeer("COM2"))
            {
                BradaliaConfiguration config = Config(BradaliaSynchMode.Periodic);
                // These lengths give the ASDU layout asserted at the end.
                config.A = 1;
                config.B = 1;
                config.C = 2;
                StartSlotSoon(config);
                int oldData = 3;
                bool synchronized = false;
                Bradalia101 device = Start(config, peer, frame =>
                {
                    // Function code 3 is the sync command; it is acknowledged. Requests that come
                    // after it get the device clock 20 ms ahead.
                    if (Function(frame) == 3)
                    {
                        synchronized = true;
                        return Ack();
                    }
                    if (synchronized)
                        return ClockAsdu(Asdu.CaseOfTransmition.ActivationConfirm, DateTime.UtcNow.AddMilliseconds(20));
                    // Three old-data replies of 450 ms each keep the program reading past the slot
                    // start. The time it sends is checked below against the frame's arrival.
                    if (oldData-- > 0)
                    {
                        // old data, slowly: reading it takes more than a second
                        Thread.Sleep(450);
                        return new FT12Packet(new ControlByte(false, 8), 5, new byte[] { 30, 1, 3, 5, 1, 0 }).GetBytes();
                    }
                    return NoData();
                });
                Assert.True(Wait.For(() => _log.Any(m => m.StartsWith("ENKS1: Время ЭНКС синхронизировано от ПК, сдвиг: ")), 8000), string.Join("\n", _log));
                device.Stop();

                var frames = _frames.ToArray();
                int sync = Array.FindIndex(frames, f => Function(f.Item2) == 3);
                // Before the sync there are exactly four function-10 requests (three old-data
                // answers and one NoData), and a request follows the sync.
                Assert.Equal(new[] { 10, 10, 10, 10 }, frames.Take(sync).Select(f => Function(f.Item2)).ToArray());
                Assert.Equal(10, Function(frames[sync + 1].Item2));
                // The sent time is no more than 400 ms behind and 50 ms ahead of its arrival,
                // though more than a second of old-data reading came before it.
                Assert.InRange(SyncOffset(frames[sync]).TotalMilliseconds, -400, 50);
                // ASDU: type, qualifier, 1-byte COT, 1-byte address, 2-byte object address, 7-byte time
                Assert.Equal(new byte[] { 103, 1, 6, 5, 0, 0 }, frames[sync].Item2.userData.Take(6).ToArray());
                // 6 header bytes plus 7 time bytes make 13.
                Assert.Equal(13, frames[sync].Item2.userData.Length);
            }
        }

        [Fact]
        public void ThresholdSynchronizesByTheDifferenceAndLogsANegativeConfirmation()
        {
            using (var peer = new SerialPeer("COM2"))
            {
                BradaliaConfiguration config = Config(BradaliaSynchMode.Threshold);
                // The device 10 s and then 3 s behind gets synchronised. At 0.5 s behind, within
                // Up, it does not.
                config.Up = TimeSpan.FromSeconds(1);
                config.Down = TimeSpan.FromSeconds(5);
                // device answers to class-1 requests: cause of transmission and the device clock less the PC's, in seconds
                var reports = new Queue<Tuple<Asdu.CaseOfTransmition, double>>();
                reports.Enqueue(Tuple.Create(Asdu.CaseOfTransmition.Sporadic, -10.0));
                reports.Enqueue(Tuple.Create(Asdu.CaseOfTransmition.ActivationConfirm, 0.0));
                reports.Enqueue(Tuple.Create(Asdu.CaseOfTransmition.Sporadic, -3.0));
                reports.Enqueue(Tuple.Create(Asdu.CaseOfTransmition.Error, 0.0));
                reports.Enqueue(Tuple.Create(Asdu.CaseOfTransmition.Sporadic, -0.5));
                // a time report 100 s ahead with a wrong FT1.2 checksum is no answer: no sync, the
                // request goes again after a second
                reports.Enqueue(Tuple.Create(Asdu.CaseOfTransmition.Sporadic, 100.0));
                Bradalia101 device = Start(config, peer, frame =>
                {
                    if (Function(frame) == 3)
                        return Ack();
                    if (reports.Count > 0)
                    {
                        var report = reports.Dequeue();
                        // The device clock is the PC's current time plus the report's offset.
                        byte[] reply = ClockAsdu(report.Item1, DateTime.UtcNow.AddSeconds(report.Item2));
                        if (report.Item2 == 100.0)
                            reply[reply.Length - 2] ^= 0xFF;
                        return reply;
                    }
                    // Once reports run out, slow NoData answers keep the requests going at a
                    // modest rate.
                    Thread.Sleep(50);
                    return NoData();
                });
                Assert.True(Wait.For(() => reports.Count == 0 && _frames.Count > 12, 6000));
                device.Stop();
                // Stop ends the exchange: the device's answers lead to no more requests
                Thread.Sleep(200);
                int stopped = _frames.Count;
                Thread.Sleep(500);
                // The count is taken 200 ms after Stop and again 500 ms later; an unchanged count
                // shows no request followed Stop.
                Assert.Equal(stopped, _frames.Count);

                Assert.Contains(_log, m => m.StartsWith("ENKS1: Время ЭНКС синхронизировано от ПК, сдвиг: "));
                // The Error cause gives the negative confirmation. The corrupted 100 s report
                // gives the no-answer error.
                Assert.Contains("ERROR ENKS1: Время ЭНКС не удалось синхронизировать ()", _log);
                Assert.Contains("ERROR ENKS1: Нет ответа от устройства", _log);
                var syncs = _frames.Where(f => Function(f.Item2) == 3).ToArray();
                Assert.Equal(2, syncs.Length);
                // Two syncs in all. The first is sent with fresh time; the second's time lies 0.85
                // to 1.4 s behind its arrival.
                Assert.InRange(SyncOffset(syncs[0]).TotalMilliseconds, -400, 50);
                Assert.InRange(SyncOffset(syncs[1]).TotalMilliseconds, -1400, -850);
                // after the report within Up only requests follow
                var frames = _frames.ToArray();
                Assert.All(frames.Skip(Array.IndexOf(frames, syncs[1]) + 1), f => Assert.Equal(10, Function(f.Item2)));
            }
        }

        [Fact]
        public void NoAnswerResendsEachSecondThenLogsAnError()
        {
            using (var peer = new SerialPeer("COM2"))
            {
                BradaliaConfiguration config = Config(BradaliaSynchMode.Periodic);
                StartSlotSoon(config);
                // a start time later in the day than now, on the same grid of slots
                config.StartTime += TimeSpan.FromTicks((TimeSpan.FromDays(1) - config.Interval - config.StartTime).Ticks / config.Interval.Ticks * config.Interval.Ticks);
                // The device never answers, so every frame the program sends is recorded with no
                // reply.
                Bradalia101 device = Start(config, peer, frame => null);
                Assert.True(Wait.For(() => _frames.Count == 1, 4000));
                Assert.True(Wait.For(() => _log.Contains("ERROR ENKS1: Нет ответа от устройства"), 4000));
                Thread.Sleep(1500);
                device.Stop();
                var frames = _frames.ToArray();
                // The identical request is sent three times, with the third 1.7 to 2.6 s after the
                // first, and the no-answer error is the only entry logged.
                Assert.Equal(3, frames.Length);
                Assert.All(frames, f => Assert.Equal(frames[0].Item2.GetBytes(), f.Item2.GetBytes()));
                Assert.InRange((frames[2].Item1 - frames[0].Item1).TotalMilliseconds, 1700, 2600);
                Assert.Single(_log);
            }
        }
    }
}
