/*
 * Information objects, each tagged with a numeric type identifier: the base holds the public
 * typeId byte, and each subclass sets its own value in its constructor and exposes properties with
 * private setters. A timestamp is copied only when it is non-null and decodes to a non-default
 * DateTime, so a missing or undecodable timestamp leaves the default DateTime.
 */
using System;
namespace Connection.Protocols.IEC101
{
    #region Object Information
    public abstract class ObjectInformation
    {
        #region Fields
        public Byte typeId;
        #endregion

        #region Methods
        public Byte GetTypeId()
        {
            return typeId;
        }
        #endregion
    }
    #endregion

    public class ObjectInformation103 : ObjectInformation
    {
        #region Fields
        private UInt32 _address;
        private DateTime _value;
        #endregion

        #region Properties
        public UInt32 Address { get { return _address; } private set { _address = value; } }
        public DateTime Value { get { return _value; } private set { _value = value; } }
        #endregion

        #region Constructors
        public ObjectInformation103(UInt32 address, Timestamp timestamp)
        {
            typeId = 103;
            // Timestamp.FromBinary leaves the default DateTime for short or out-of-range input, so
            // this check filters out such timestamps.
            if (timestamp != null && timestamp.DateTime != new DateTime())
            {
                Value = timestamp.DateTime;
            }
        }
        #endregion
    }

    public class ObjectInformation35 : ObjectInformation
    {
        #region Fields
        private UInt32 _address;
        private UInt32 _value;
        private DateTime _dateTime;
        #endregion

        #region Properties
        public UInt32 Address { get { return _address; } private set { _address = value; } }
        public UInt32 Value { get { return _value; } private set { _value = value; } }
        public DateTime DateTime { get { return _dateTime; } private set { _dateTime = value; } }
        #endregion

        #region Constructors
        public ObjectInformation35(UInt32 address, UInt32 value, Timestamp timestamp)
        {
            // The type code, address and value are stored; the time is stored only under the same
            // timestamp check as in ObjectInformation103.
            typeId = 35;
            Address = address;
            Value = value;
            if (timestamp != null && timestamp.DateTime != new DateTime())
            {
                DateTime = timestamp.DateTime;
            }
        }
        #endregion
    }
}
