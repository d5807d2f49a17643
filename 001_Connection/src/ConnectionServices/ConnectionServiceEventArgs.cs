/*
 * Carries one received chunk of bytes to DataReceived subscribers; the array is stored as given,
 * and the parameterless constructor leaves Data null.
 */
using System;

namespace Connection.ConnectionServices
{
    public class ConnectionServiceEventArgs : EventArgs
    {
        public byte[] Data
        {
            get
            {
                return _data;
            }
        }

        private byte[] _data; 

        public ConnectionServiceEventArgs() {}

        public ConnectionServiceEventArgs(byte[] data)
        {
            _data = data;
        }
    }
}
