using System;
using System.ComponentModel;

namespace SyncTimeDevices
{
    /// <summary>
    /// Настройки периодологического синхронизирования
    /// </summary>
    public class PeriodicTimeSettings
    {
        #region Поля
        private TimeSpan _startTime;
        private TimeSpan _interval;
        #endregion

        #region Свойства
        /// <summary>
        /// Период синхронизации. Допускается использования только целых чисел в диапозоне от 00:00:01 до 23:59:59
        /// </summary>
        [DisplayName("Период времени")]
        public TimeSpan Interval
        {
            // No range is enforced here; a zero Interval causes division by zero in Bradalia101 and a
            // 1 ms timer in BkvThread.
            get { return this._interval; }
            set { this._interval = value; }
        }

        /// <summary>
        /// Время, в котором нужно запустить синхронизацию. Допускается использование только целых чисел в диапозоне от 00:00:00 до 23:59:59
        /// </summary>
        [DisplayName("Время запуска")]
        public TimeSpan StartTime
        {
            // Used as an offset from UTC midnight by Bradalia101, and as a delay from start by
            // BkvThread.
            get { return this._startTime; }
            set { this._startTime = value; }
        }
        #endregion
    }
}
