/*
 * Immutable event data that pairs a received-item type with the item itself, passed as object, and
 * a notice text. All three are fixed by the constructor and exposed read-only, so subscribers cast
 * Object themselves.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class IEC101PacketEventArgs : EventArgs
    {
        private IEC101.IEC101ReceivedType _type;
        public IEC101.IEC101ReceivedType Type
        {
            get
            {
                return _type;
            }
        }

        private object _object;
        public object Object
        {
            get
            {
                return _object;
            }
        }

        private string _notify;
        public string Notify
        {
            get
            {
                return _notify;
            }
        }

        public IEC101PacketEventArgs(IEC101.IEC101ReceivedType type, object o, string notify)
        {
            _type = type;
            _object = o;
            _notify = notify;
        }
    }
}
