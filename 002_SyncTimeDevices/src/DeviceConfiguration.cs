using System;
using System.Runtime.Serialization;

namespace SyncTimeDevices
{
    /// <summary>
    /// Конфигурация устройства
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class DeviceConfiguration
    {
       
    }



}
