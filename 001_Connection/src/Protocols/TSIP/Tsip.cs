/*
 * TSIP protocol handler over a serial connection. Framing goes through AnalyzePacket and
 * FindStartPacket, which delegate to TsipPacket, and PacketReceived classifies each received
 * packet. An accepted time report or primary timing packet becomes a UTC time, shifted by the
 * serial receive delay, and is raised through TimeSynch with a null sender. Supplemental timing
 * and unknown packets are ignored.
 */
using System;
using Connection.ConnectionServices;
using Connection.Protocols.ProtocolEventArgs;

namespace Connection.Protocols.TSIP
{
    public class Tsip : Protocol
    {
        public override PacketResult AnalyzePacket(byte[] data)
        {
            return TsipPacket.AnalyzePacket(data);
        }

        public override int FindStartPacket(byte[] data, int index)
        {
            return TsipPacket.AnalyzeStartPacket(data, index);
        }
        
        public Tsip()
            : base(new SerialConnectionService())
        {
        }


        public event EventHandler<TimeEventArgs> TimeSynch;

        public override void Stop()
        {
        }

        protected override void PacketReceived(byte[] data)
        {
            var seq = TsipPacket.AnalyzePacketType(data);
            
            switch (seq)
            {
                case TsipPacketType.GPSTimeReport:
                    GPSTimeReportTsipPacket gpsTimeReportTsipPacket = new GPSTimeReportTsipPacket(data);

                    // A packet whose time of week decoded as negative is dropped without raising
                    // TimeSynch.
                    if (gpsTimeReportTsipPacket.quality == false) return;

                    var timeUtc = gpsTimeReportTsipPacket.GetTimeUTC();
                    
                    // The value DelayReceive returns for the packet length is added in
                    // milliseconds. The cast throws InvalidCastException if connectionService is
                    // not a SerialConnectionService.
                    timeUtc = timeUtc.AddMilliseconds(((SerialConnectionService)connectionService).DelayReceive((byte)data.Length));
                    
                    if (TimeSynch != null) TimeSynch(null, new TimeEventArgs(timeUtc, null));
                    break;
                case TsipPacketType.PrimaryTiming:
                    PrimaryTimingTsipPacket primaryTimingTsipPacket = new PrimaryTimingTsipPacket(data);

                    if (primaryTimingTsipPacket.Timing_flag.time_not_Set == true) return;

                    timeUtc = primaryTimingTsipPacket.GetTimeUTC();
                    timeUtc = timeUtc.AddMilliseconds(((SerialConnectionService)connectionService).DelayReceive((byte)data.Length));


                    if (TimeSynch != null) TimeSynch(null, new TimeEventArgs(timeUtc, null));
                    break;
                case TsipPacketType.SupplementalTiming:
                    break;
                case TsipPacketType.Unknown:
                    break;
                default:
                    break;
            }
        }
    }
}
