using System;
using System.Timers;
using Connection.Connection;
using Connection.Protocols;
using Connection.Protocols.IEC101;
using Connection.Protocols.ProtocolEventArgs;

namespace SyncTimeDevices.Devices
{
    public class Bradalia101 : Bradalia
    {
        Connection.Protocols.IEC101.IEC101 iec101;

        private Timer periodicTimer;                    // таймер периодической синхронизации
        private TimeSpan periodicLastSynchTime;         // последнее время синхронизации
        private bool thresholdStopped;                  // синхронизация с контролем рассинхрона остановлена

        /// <summary>
        /// Конструктор объекта реализующего энкс по протоколу 101.
        /// </summary>
        /// <param name="config">Конфигурация энкс.</param>
        public Bradalia101(BradaliaConfiguration config) : this(config, new Connection.Protocols.IEC101.IEC101(config.Address)) { }

        /// <summary>
        /// The serial settings must be applied before Init subscribes, because Init hooks the
        /// protocol events.
        /// </summary>
        private Bradalia101(BradaliaConfiguration config, Connection.Protocols.IEC101.IEC101 protocol) : base(config, protocol) 
        {
            this.iec101 = protocol;
            this.iec101.connectionService.SetConnectionSettings(new SerialConnection() { PortName = config.ProtocolsSettings.Iec101.SerialConnection.Port, BaudRate = config.ProtocolsSettings.Iec101.SerialConnection.Baudrate, Parity = config.ProtocolsSettings.Iec101.SerialConnection.Parity });
            // Длины полей ASDU: A - причина передачи, B - общий адрес ASDU, C - адрес объекта информации.
            Asdu.COTLength = config.A;
            Asdu.AddressLength = config.B;
            Asdu.InfoObjAddressLength = config.C;

            Init();
        }

        private void Init()
        {
            if (this._bradaliaConfig.SynchMode == BradaliaSynchMode.Periodic) // периодическая синхронизация
            {
                this.periodicLastSynchTime = this._bradaliaConfig.TimeSynch.PeriodicTime.StartTime;
                this.iec101.Received += (o, m) => PeriodicReceived(m);
                this.periodicTimer = new Timer();
                this.periodicTimer.Elapsed += (o, e) => periodTimerTick();
                // A 100 ms poll checks whether a scheduled time-of-day slot has been crossed; the
                // schedule itself comes from StartTime and Interval.
                this.periodicTimer.Interval = 100;
                // указывается кол-во запросов при котором будет запрошены данные времени энкс после отправки синхронизации
                this.iec101.maxNotAnswerReceive = 3;
            }
            else
            {
                if (this._bradaliaConfig.SynchMode == BradaliaSynchMode.Threshold) // синхронизация с допустимым временем отклонения
                {
                    this.iec101.Received += (o, t) => ThresholdReceived(t);
                    // 0, т.к. после каждого сообщения требуется запросить время
                    this.iec101.maxNotAnswerReceive = 0;
                }
            }

            this.iec101.Error += (o, e) => AddError(e.Message);
        }

        /// <summary>
        /// Запуск энкс.
        /// </summary>
        public override void Start()
        {
            if (this._bradaliaConfig.SynchMode == BradaliaSynchMode.Periodic)
                StartPeriodic();
            else
                if (this._bradaliaConfig.SynchMode == BradaliaSynchMode.Threshold)
                    StartThreshold();
        }

        /// <summary>
        /// Останов энкс.
        /// </summary>
        public override void Stop()
        {
            if (this._bradaliaConfig.SynchMode == BradaliaSynchMode.Periodic)
                StopPeriodic();
            else
                if (this._bradaliaConfig.SynchMode == BradaliaSynchMode.Threshold)
                    this.thresholdStopped = true;

            this.iec101.Stop();
        }

        /// <summary>
        /// Добавление сообщения в лог.
        /// </summary>
        /// <param name="notify"></param>
        private void AddNotify(string notify)
        {
            if (this.LogNotify != null)
                this.LogNotify(null, new MessageEventArgs(String.Format("{0}: {1}", this._bradaliaConfig.Name, notify)));
        }

        /// <summary>
        /// Добавление события с ошибкой в лог.
        /// </summary>
        /// <param name="error"></param>
        private void AddError(string error)
        {
            if (this.LogError != null)
                this.LogError(null, new MessageEventArgs(String.Format("{0}: {1}", this._bradaliaConfig.Name, error)));
        }

        /// <summary>
        /// Запуск процесса периодической синхронизации.
        /// </summary>
        private void StartPeriodic()
        {
            this.periodicTimer.Start();
        }

        /// <summary>
        /// Останов процесса периодической синхронизации.
        /// </summary>
        private void StopPeriodic()
        {
            this.periodicTimer.Stop();
        }

        /// <summary>
        /// Обработчик, вызываемый по событию срабатывания таймера.
        /// Определяет необходимость выполнения синхронизации.
        /// </summary>
        private void periodTimerTick()
        {
            // TimeOfDay is measured against UTC midnight, so slots are aligned to UTC.
            DateTime timeNow = new DateTime(DateTime.UtcNow.Ticks);
            // время ПК с учетом смещения времени запуска периодической синхронизации
            // (до времени запуска в сутках оно отрицательно, и номер очереди округляется вниз)
            TimeSpan pcNow = new TimeSpan(timeNow.TimeOfDay.Ticks - this._bradaliaConfig.TimeSynch.PeriodicTime.StartTime.Ticks);
            // номер очереди для определенного времени на этом периоде времени 
            long period_number = (long)Math.Floor((double)pcNow.Ticks / this._bradaliaConfig.TimeSynch.PeriodicTime.Interval.Ticks);

            if (timeNow.TimeOfDay >= this.periodicLastSynchTime)
            {
                // After more than two intervals with no sync, for example after sleep, the
                // reference is reset to the current slot without syncing.
                if ((timeNow.TimeOfDay.Ticks - this.periodicLastSynchTime.Ticks) / this._bradaliaConfig.TimeSynch.PeriodicTime.Interval.Ticks > 2) // прошло слишком много времени
                    periodicLastSynchTime = new TimeSpan(period_number * this._bradaliaConfig.TimeSynch.PeriodicTime.Interval.Ticks + _bradaliaConfig.TimeSynch.PeriodicTime.StartTime.Ticks); // установить нужное оставшееся время

                // Sync only once more than a full interval has passed since the last slot start;
                // the reference then moves to the current slot, so each slot fires once.
                if (timeNow.TimeOfDay - this.periodicLastSynchTime > this._bradaliaConfig.TimeSynch.PeriodicTime.Interval)
                {
                    // установка времени номера следующего расчета
                    periodicLastSynchTime = new TimeSpan(period_number * this._bradaliaConfig.TimeSynch.PeriodicTime.Interval.Ticks + _bradaliaConfig.TimeSynch.PeriodicTime.StartTime.Ticks);

                    PeriodicSynch();
                }
            }
            else
                periodicLastSynchTime = new TimeSpan(period_number * this._bradaliaConfig.TimeSynch.PeriodicTime.Interval.Ticks + _bradaliaConfig.TimeSynch.PeriodicTime.StartTime.Ticks); // установить нужное оставшееся время
        }

        /// <summary>
        /// Выполнение периодической синхронизации.
        /// </summary>
        private void PeriodicSynch()
        {
            // readOldData and the call order belong to IEC101; Synchronization(0) sends PC time
            // without offset.
            iec101.readOldData = true;
            iec101.Synchronization(0);
        }

        /// <summary>
        /// Обработчик события полученного сообщения при использовании периодической синхронизации.
        /// </summary>
        /// <param name="e">Данные от протокола.</param>
        private void PeriodicReceived(IEC101PacketEventArgs e)
        {
            switch (e.Type)
            {
                case IEC101.IEC101ReceivedType.TimeSynchSuccess: // последний пакет - установка времени
                    DateTime time = (DateTime)e.Object;
                    // The shift is the device time in the reply minus the time the command was
                    // sent.
                    TimeSpan timeSpan = new TimeSpan(time.Ticks - iec101.SendTime.Ticks);

                    if (this.LogNotify != null)
                        this.LogNotify(null, new MessageEventArgs(String.Format("{0}: Время ЭНКС синхронизировано от ПК, сдвиг: {1} мс ({2})", this._bradaliaConfig.Name, Math.Floor(timeSpan.TotalMilliseconds), e.Notify)));
                    break;

                case IEC101.IEC101ReceivedType.TimeSynchError: // при выполнении синхронизации возникла ошибка
                    if (this.LogError != null)
                        this.LogError(null, new MessageEventArgs(String.Format("{0}: Время ЭНКС не удалось синхронизировать ({1})", this._bradaliaConfig.Name, e.Notify)));            
                    break;

                default: // другой пакет - запросить данные пользователя
                    // Every other reply is answered with a new user-data request, which keeps the
                    // exchange going until TimeSynchSuccess or an error arrives.
                    iec101.GetUserData();
                    break;
            }
        }

        /// <summary>
        /// Offset in ticks passed to Synchronization; it is set only by ThresholdSynchCheck.
        /// </summary>
        long timeOffset = 0;

        /// <summary>
        /// Старт синхронизации с блоком контроля границнго значения рассинхрона. Выполнение запроса на получения времени.
        /// </summary>
        private void StartThreshold()
        {
            this.thresholdStopped = false;
            iec101.GetUserData();
        }

        /// <summary>
        /// Проверка необходимости синхронизации.
        /// </summary>
        /// <param name="bradaliaTime">Время электронного счетчика.</param>
        private bool ThresholdSynchCheck(DateTime bradaliaTime)
        {
            // A difference above Down sends the exact PC time, offset 0. Only a difference between
            // Up and Down, when Up is less than Down, sends a partial correction of plus or minus
            // Up. For example, with Up = 1 s, Down = 5 s and the device 3 s behind, the offset is
            // -1 s.
            if (Math.Abs(DateTime.UtcNow.Ticks - bradaliaTime.Ticks) > this._bradaliaConfig.TimeSynch.DifferenceTime.Down.Ticks) // превышено нижнее отклонение
            {
                timeOffset = 0;
                return true;
            }
            else
            {                
                if (Math.Abs(DateTime.UtcNow.Ticks - bradaliaTime.Ticks) > this._bradaliaConfig.TimeSynch.DifferenceTime.Up.Ticks) // рассинхрон
                {
                    timeOffset = (DateTime.UtcNow.Ticks - bradaliaTime.Ticks) < 0 ? this._bradaliaConfig.TimeSynch.DifferenceTime.Up.Ticks : -this._bradaliaConfig.TimeSynch.DifferenceTime.Up.Ticks;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Обработчик события получения данных в режиме синхронизации с блоком контроля границнго значения рассинхрона.
        /// </summary>
        /// <param name="e">Данные пришедшие от протокола.</param>
        private void ThresholdReceived(IEC101PacketEventArgs e)
        {
            // После останова ответы устройства не продолжают обмен.
            if (this.thresholdStopped)
                return;

            bool synch = false;

            switch (e.Type)
            {
                case IEC101.IEC101ReceivedType.TimeSynchSuccess: // последний пакет - установка времени
                    DateTime time = (DateTime)e.Object;
                    TimeSpan timeSpan = new TimeSpan(time.Ticks - iec101.SendTime.Ticks);

                    if (this.LogNotify != null)
                        this.LogNotify(null, new MessageEventArgs(String.Format("{0}: Время ЭНКС синхронизировано от ПК, сдвиг: {1} мс ({2})", this._bradaliaConfig.Name, Math.Floor(timeSpan.TotalMilliseconds), e.Notify)));
                    break;

                case IEC101.IEC101ReceivedType.TimeSynchError: // в пакете указано, что время неверно
                    if (this.LogError != null)
                        this.LogError(null, new MessageEventArgs(String.Format("{0}: Время ЭНКС не удалось синхронизировать ({1})", this._bradaliaConfig.Name, e.Notify)));
                    break;

                case IEC101.IEC101ReceivedType.TimeReceived: // пришло время
                    synch = ThresholdSynchCheck((DateTime)e.Object);
                    break;
            }

            // Every reply either triggers synchronisation or another time request, so polling
            // continues without a timer.
            if (synch)
                iec101.Synchronization(this.timeOffset);
            else
                iec101.GetUserData();
        }
    }
}
