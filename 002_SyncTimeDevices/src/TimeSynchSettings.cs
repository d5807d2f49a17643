/*
 * Groups a device's three timing settings: the periodic schedule, the deviation limits and the
 * synch bound. The constructor fills each one with a fresh instance, and all three setters throw
 * ArgumentNullException on null. Callers such as BkvThread and Bradalia101 therefore read
 * TimeSynch.PeriodicTime or TimeSynch.DifferenceTime without null checks.
 */
using System;
using System.ComponentModel;

namespace SyncTimeDevices
{
    /// <summary>
    /// Параметры времени синхронизации.
    /// </summary>
    public class TimeSynchSettings
    {
        #region Поля
        private PeriodicTimeSettings _periodicTime;
        /// <summary>
        /// BkvThread synchronises when the device time is at or below now minus Up, or above now
        /// plus Down. For example, with Up = Down = 2 s, a device that is 3 s behind gives now − 2
        /// s ≥ now − 3 s, so it triggers.
        /// </summary>
        private DifferenceTimeSettings _differenceTime;
        private SynchBoundTimeSettings _synchBoundTime;
        #endregion

        #region Свойства
        /// <summary>
        /// Период и время периодической синхронизации.
        /// </summary>
        [DisplayName("Настройка периодической синхронизации")]
        public PeriodicTimeSettings PeriodicTime
        {
            get { return this._periodicTime; }
            set {
                if (value == null)
                {
                    throw new ArgumentNullException("PeriodicTimeSettings");
                }
                this._periodicTime = value;
            }
        }

        /// <summary>
        /// Разница во времени при котором будет запущена синхронизация.
        /// </summary>
        [DisplayName("Настройка абсолютной синхронизации")]
        public DifferenceTimeSettings DifferenceTime
        {
            get { return this._differenceTime; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("DifferenceTimeSettings");
                }
                this._differenceTime = value;
            }
        }

        /// <summary>
        /// Разница во времени ниже, которой синхронизация производиться не будет. (в мс)
        /// </summary>
        [DisplayName("Настройка зоны нечувствительности синхронизации")]
        public SynchBoundTimeSettings SynchBoundTime
        {
            get { return this._synchBoundTime; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("DifferenceTimeSettings");
                }
                this._synchBoundTime = value;
            }
        }
        #endregion

        public TimeSynchSettings()
        {
            // The instances are created here so that a default object already has non-null
            // sub-settings before any setter runs.
            _periodicTime = new PeriodicTimeSettings();
            _differenceTime = new DifferenceTimeSettings();
            _synchBoundTime = new SynchBoundTimeSettings();
        }

    }
}
