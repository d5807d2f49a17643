using System;
using Connection.Protocols;
using Connection.Protocols.ProtocolEventArgs;
using System.Timers;

namespace SyncTimeDevices.Devices
{
    /// <summary>
    /// Бкв поток.
    /// </summary>
    public class BkvThread
    {
        /// <summary>
        /// Событие между потоком отображения и потоком бкв.
        /// </summary>
        public EventHandler<MessageEventArgs> LogNotify;
        /// <summary>
        /// Событие ошибки между потоком отображения и потоком бкв.
        /// </summary>
        public EventHandler<MessageEventArgs> LogError;

        private BkvConfiguration bkvConfig;                 // конфигурация электросчетчика
        private Bkv bkv;                                    // протокол электросчетчика
        private DateTime bkvTime;                           // время в электросчетчике

        private Timer bkvAvailableTimer;                    // таймер для определения потери связи с бкв
        private Timer periodicTimer;                        // таймер периодической синхронизации по времени
        private Timer periodicStartTimer;                   // таймер начала периодичекой синхронизации по времени

        private bool bkvAvailableLast = false;              // флаг для определения потери связи с бкв
        private bool bkvAvailable = false;                  // последнее состояние доступности бкв
        private bool need_synch = false;                    // нужно ли синхронизироваться

        /// <summary>
        /// Конструктор для создания настроек потока.
        /// </summary>
        /// <param name="config">Конфигурация потока</param>
        public BkvThread(BkvConfiguration config)
        {
            // When the protocol is neither nmea nor tsip the constructor returns early, leaving
            // bkv and all timers null, so Run and Stop must not be called on such an instance.
            this.bkvConfig = config;

            if (this.bkvConfig.Protocol == BkvProtocol.nmea) // nmea протокол
                this.bkv = new BkvNMEA(this.bkvConfig);
            else
                if (this.bkvConfig.Protocol == BkvProtocol.tsip) // tsip протокол
                    this.bkv = new BkvTSIP(this.bkvConfig);
                else // не поддерживаемый протокол
                {
                    error(new MessageEventArgs("Бкв не поддерживает данный протокол"));
                    return;
                }

            // Protocol messages are re-raised through this thread's LogNotify and LogError with a
            // null sender.
            this.bkv.Notify += (o, m) => notify(m);
            this.bkv.Error += (o, m) => error(m);

            this.bkvAvailableTimer = new Timer();
            this.bkvAvailableTimer.Elapsed += (o, e) => bkvAvailableTimerTick();
            // If no time message arrives for 7.5 s the receiver is reported as lost; every
            // received time restarts this countdown.
            this.bkvAvailableTimer.Interval = 7500;

            if (this.bkvConfig.SynchMode == BkvSynchMode.Periodic) // периодическая синхронизация
            {
                this.bkv.ReceivedTime += (o, t) => PeriodicReceivedTime(t);
                this.periodicTimer = new Timer();
                this.periodicTimer.Elapsed += (o, e) => periodTimerTick();
                // Math.Max keeps the interval at least 1 ms, because System.Timers.Timer rejects a
                // zero interval; a zero Interval in settings therefore fires every millisecond.
                this.periodicTimer.Interval = Math.Max(this.bkvConfig.TimeSynch.PeriodicTime.Interval.TotalMilliseconds, 1);

                this.periodicStartTimer = new Timer();
                this.periodicStartTimer.Elapsed += (o, e) => periodStartTimerTick();
                // The start timer fires once after StartTime has elapsed from Run, not at that
                // time of day, and then hands over to periodicTimer.
                this.periodicStartTimer.Interval = Math.Max(this.bkvConfig.TimeSynch.PeriodicTime.StartTime.TotalMilliseconds, 1);
            }
            else
            {
                // In any mode other than Periodic or Threshold, no ReceivedTime handler is
                // attached, so received times are never used.
                if (this.bkvConfig.SynchMode == BkvSynchMode.Threshold) // синхронизация с допустимым временем отклонения
                    this.bkv.ReceivedTime += (o, t) => ThresholdReceivedTime(t);
            }
        }

        /// <summary>
        /// Запуск потока.
        /// </summary>
        public void Run()
        {
            this.bkv.Connect();
            if (this.bkvConfig.SynchMode == BkvSynchMode.Periodic)
            {
                // Only Periodic mode creates the periodic timers, so they are started and stopped
                // only in that mode.
                this.periodicStartTimer.Start();
            }
            this.bkvAvailableTimer.Start();
        }

        /// <summary>
        /// Останов потока.
        /// </summary>
        public void Stop()
        {
            if (this.bkvConfig.SynchMode == BkvSynchMode.Periodic)
            {
                this.periodicStartTimer.Stop();
                this.periodicTimer.Stop();
            }
            this.bkvAvailableTimer.Stop();

            this.bkv.Disconnect();
        }

        /// <summary>
        /// Обработчик сообщений протокола Бкв.
        /// </summary>
        /// <param name="notify"></param>
        private void notify(MessageEventArgs notify)
        {
            if (this.LogNotify != null)
                this.LogNotify(null, notify);
        }

        /// <summary>
        /// Обработчик ошибочных сообщений протокола Бкв.
        /// </summary>
        /// <param name="error"></param>
        private void error(MessageEventArgs error)
        {
            if (this.LogError != null)
                this.LogError(null, error);
        }

        /// <summary>
        /// Обработчик пришедшего времени (синхронизация по дельте времени).
        /// Анализ времени электросчетчика относительно текущего.
        /// </summary>
        /// <param name="time">Время электросчетчика</param>
        private void ThresholdReceivedTime(TimeEventArgs time)
        {
            if (this.bkvAvailableLast == false) // произошло подключение к бкв
                if (this.LogNotify != null)
                     this.LogNotify(null, new MessageEventArgs( String.Format("Связь с БКВ({0}) установлена", this.bkvConfig.Name) ));

            // Stop then Start restarts the 7.5 s loss countdown from this message.
            this.bkvAvailableTimer.Stop();
            this.bkvAvailableTimer.Start();

            this.bkvAvailable = true;
            this.bkvAvailableLast = true;
            this.bkvTime = time.Time;

            ThresholdSynchCheck(); 
        }

        /// <summary>
        /// Проверка необходимости синхронизации с допустимым временем отклонения.
        /// </summary>
        private void ThresholdSynchCheck()
        {
            // Synchronise when the receiver lags the PC by at least Up or leads it by more than
            // Down. For example, with Up = Down = 500 ms, a receiver 600 ms behind or 600 ms ahead
            // triggers Synch.
            if ((System.DateTime.UtcNow - this.bkvConfig.TimeSynch.DifferenceTime.Up).CompareTo(this.bkvTime) >= 0)  // расхождение во времени в большую сторону
                Synch();
            else
                if ((System.DateTime.UtcNow + this.bkvConfig.TimeSynch.DifferenceTime.Down).CompareTo(this.bkvTime) < 0) // расхождение во времени в меньшую сторону
                    Synch();
        }

        /// <summary>
        /// Обработчик пришедшего времени (периодическая синхронизация).
        /// </summary>
        /// <param name="time">Время электросчетчика</param>
        private void PeriodicReceivedTime(TimeEventArgs time)
        {
            if (this.bkvAvailableLast == false) // произошло подключение к бкв
                this.LogNotify(null, new MessageEventArgs(String.Format("Связь с БКВ({0}) установлена", this.bkvConfig.Name)));

            this.bkvAvailableTimer.Stop();
            this.bkvAvailableTimer.Start();

            this.bkvAvailable = true;
            this.bkvAvailableLast = true;
            this.bkvTime = time.Time;

            // The timer only raises the flag; the clock is set on the next received time, so
            // bkvTime is fresh rather than the value held when the timer fired.
            if (need_synch) // произошло событие срабатывания таймера
                PeriodicSynch();
        }

        /// <summary>
        /// Обработчик таймера недоступности БКВ.
        /// Описывает события при приходе сигнала стопа или восстановления связи с БКВ.
        /// </summary>
        private void bkvAvailableTimerTick()
        {
            // Loss is logged once per outage; both flags are raised again by the next received
            // time.
            if (bkvAvailable == true && bkvAvailableLast == true)
            {
                this.bkvAvailable = false;
                this.bkvAvailableLast = false;
                this.LogNotify(null, new MessageEventArgs(String.Format("Связь с БКВ({0}) потеряна", this.bkvConfig.Name)));
            }
        }

        private void periodStartTimerTick()
        {
            this.periodicStartTimer.Stop();
            this.periodicTimer.Start();
        }

        private void periodTimerTick()
        {
            // Called on a thread-pool thread; the flag is consumed by PeriodicReceivedTime.
            need_synch = true;
        }

        /// <summary>
        /// Процедура периодической синхронизации.
        /// </summary>
        private void PeriodicSynch()
        {
            need_synch = false;
            Synch();
        }

        /// <summary>
        /// Выполнение синхронизации времени компьютера с временем электросчетчика.
        /// </summary>
        private void Synch()
        {
            // Positive when the PC is ahead of the receiver. For example, PC 12:00:01.000 against
            // receiver 12:00:00.250 gives +750 ms.
            TimeSpan diffTime = new TimeSpan(DateTime.UtcNow.Ticks - this.bkvTime.Ticks);

            if (this.bkvConfig.UseSynchBound)
            {
                // With UseSynchBound, any difference beyond plus or minus SynchBound is refused
                // and only logged. For example, a bound of 2000 ms rejects both +2500 ms and -2500
                // ms.
                if (diffTime.TotalMilliseconds > this.bkvConfig.SynchBound.TotalMilliseconds || diffTime.TotalMilliseconds < (this.bkvConfig.SynchBound.TotalMilliseconds * (-1)))
                {
                    this.LogNotify(null, new MessageEventArgs(String.Format("Время ПК не синхронизировано (разница времени от БКВ({0}) превышает заданный интервал ({1} мс больше чем {2} мс))", this.bkvConfig.Name, diffTime.TotalMilliseconds, this.bkvConfig.SynchBound.TotalMilliseconds)));
                    return;
                }
            }

            // SetTime receives the UTC receiver time; its result decides which log line is
            // written.
            if (SystemTime.SetTime(this.bkvTime))
                this.LogNotify(null, new MessageEventArgs(String.Format("Время ПК синхронизировано от БКВ({0}), полученное время UTC: {1}:{2}:{3}, сдвиг: {4} мс", this.bkvConfig.Name, this.bkvTime.Hour.ToString().PadLeft(2, '0'), this.bkvTime.Minute.ToString().PadLeft(2, '0'), this.bkvTime.Second.ToString().PadLeft(2, '0'), diffTime.TotalMilliseconds)));
            else
                this.LogNotify(null, new MessageEventArgs(String.Format("Время ПК не синхронизировано (отказ ОС)", this.bkvConfig.Name, diffTime.TotalMilliseconds)));
        }
    }
}
