/*
 * Immutable event data holding a point in time and an accompanying notice text, both set only
 * through the constructor and exposed read-only.
 */
using System;

namespace Connection.Protocols.ProtocolEventArgs
{
    public class TimeEventArgs : EventArgs
    {
        private DateTime _time;
        public DateTime Time
        {
            get { return _time; }
        }

        private string _notify;
        public string Notify
        {
            get { return _notify; }
        }

        public TimeEventArgs(DateTime time, string notify)
        {
            _time = time;
            _notify = notify;
        }
    }
}
