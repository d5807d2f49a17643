/*
 * Immutable wrapper for one message string, used by ConnectionEvent and by the Notify events of
 * Protocol and Device.
 */
using System;

namespace Connection.Protocols.ProtocolEventArgs
{
    public class MessageEventArgs : EventArgs
    {
        private string _message;
        public string Message
        {
            get { return _message; }
        }

        public MessageEventArgs(string str)
        {
            _message = str;
        }
    }
}
