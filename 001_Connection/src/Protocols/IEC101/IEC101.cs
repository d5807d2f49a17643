/*
 * Runs an IEC101 master on top of the FT1_2 framing base. Public commands build a pending packet,
 * and SendPacket transmits it and starts a one-second no-answer timer. The overridden
 * PacketReceived classifies each reply against the function code of the last packet sent and
 * raises Received. If 500 ms pass with no reply, readOldData is set. While it is set, a new
 * command is held back, class-1 data is polled until the device reports none or the poll limit is
 * reached, and only then does SendNextCommand transmit the held command.
 */
using System;
using System.ComponentModel;
using System.Text;
using Connection.Protocols.FT12;
using Connection.Protocols.ProtocolEventArgs;
using Connection.Protocols;
using System.Timers;

namespace Connection.Protocols.IEC101
{
    public class IEC101 : FT1_2
    {
        #region IEC101ReceivedType Enum
        /// <summary>
        /// Outcome of one reply, chosen in PacketReceived and userDataReceived and passed to
        /// Received; None means the reply did not fit the request or carried nothing that is
        /// handled.
        /// </summary>
        public enum IEC101ReceivedType: byte
        {
            None = 0,
            TimeReceived,
            TimeSynchSuccess,
            TimeSynchError,
            RequestDataAllow,
            RequestDataReject,
            DataNotAvailable,
            Unknown
        }
        #endregion IEC101ReceivedType Enum

        #region Fields

        /// <summary>
        /// All three events are raised with a null sender.
        /// </summary>
        [Browsable(false), DisplayName("События"), Description("Событие, возникающее при успешном приеме данных")]
        public event EventHandler<IEC101PacketEventArgs> Received;
        [Browsable(false), DisplayName("События"), Description("Событие, возникающее при возникновении уведомляющего сообщения")]
        public event EventHandler<MessageEventArgs> Notify;
        [Browsable(false), DisplayName("События"), Description("Событие, возникающее при возникновении ошибки работы")]
        public event EventHandler<MessageEventArgs> Error;

        /// <summary>
        /// Set by the silence timer; while true, SendCommand polls class-1 data first, and replies
        /// go to ReadOldReceived instead of the Received event.
        /// </summary>
        public bool readOldData { get; set; }

        /// <summary>
        /// Counts no-answer timer ticks since the last send or reply. With maxNotAnswerReceive at
        /// 0, every tick resets the count, raises Error and calls ReSend, so retries never stop.
        /// </summary>
        public byte tryReceiveCount = 0;
        public byte maxNotAnswerReceive = 3;
        /// <summary>
        /// Result of IsGoodReceived for the current reply; it is reset to false at the start of
        /// each PacketReceived.
        /// </summary>
        private bool goodReceived = false;
        private string notify = null;
        private IEC101ReceivedType receivedType = IEC101ReceivedType.None;

        /// <summary>
        /// Offset in DateTime ticks (100 ns) added to UtcNow when a sync timestamp is built; it is
        /// kept so SendSynchronization can rebuild the packet with the same offset.
        /// </summary>
        private long timeOffset;

        private DateTime _sendTime;
        private Asdu _sendAsdu;
        /// <summary>
        /// Together with _needSendCommand this is the pending command; a synchronization type makes
        /// SendNextCommand build a new packet with a fresh time instead of sending the stored one.
        /// </summary>
        private Asdu.TypeIdentification _needSendTypeId;
        private FT12Packet _needSendCommand;
        private FT12Packet _sendPacketOld;
        /// <summary>
        /// The last transmitted packet: replies are judged against its function code, and it is the
        /// first argument passed to GetPacket.
        /// </summary>
        private FT12Packet _sendPacket;
        private FT12Packet _receivePacket;
        /// <summary>
        /// Passed to GetPacket and to each synchronization Asdu.
        /// </summary>
        private byte _address;

        private System.Timers.Timer notReceivedTimer;
        private System.Timers.Timer notAnswerTimer;
        private object receivedObject;
        private int readOldDataCount = 0;

        #endregion

        #region Конструктор
        public IEC101(byte addr)
        {
            _address = addr;

            // Neither timer is started here: the silence timer first starts on a reply, the
            // no-answer timer on a send. System.Timers.Timer repeats by default and raises Elapsed
            // on a thread-pool thread.
            notReceivedTimer = new System.Timers.Timer(500);
            notReceivedTimer.Elapsed += (o, e) => notReceivedTimerTick();
            notAnswerTimer = new System.Timers.Timer(1000);
            notAnswerTimer.Elapsed += (o, e) => notAnswerTimerTick();            
        }
        #endregion

        #region Свойства
        /// <summary>
        /// Время формирования временной метки при синхронизации
        /// </summary>
        public DateTime SendTime { get { return _sendTime; } }
        #endregion

        #region Public Methods

        /// <summary>
        /// Остановка работы протокола
        /// </summary>
        public void Stop()
        {
            notReceivedTimer.Stop();
            notAnswerTimer.Stop();
        }

        #endregion

        private void notReceivedTimerTick()
        {
            // Fires after 500 ms without a reply and keeps firing until a reply restarts it; it
            // only marks that buffered data must be read before the next command.
            readOldData = true;
            readOldDataCount = 0;
        }

        private void notAnswerTimerTick()
        {
            // With maxNotAnswerReceive = 3, ticks one and two give counts 1 and 2 and call ReSend.
            // Tick three reaches 3, resets the count, raises Error and stops the timer, so the
            // error comes about 3 s after the send.
            tryReceiveCount++;
            if(tryReceiveCount < maxNotAnswerReceive)
            {
                ReSend();
            }
            else
            {
                tryReceiveCount = 0;
                if (Error != null)
                    Error(null, new MessageEventArgs("Нет ответа от устройства"));

                if (maxNotAnswerReceive != 0)
                {
                    notAnswerTimer.Stop();
                }
                else
                {
                    ReSend();
                }
            }
        }

        protected override void PacketReceived(byte[] data)
        {
            // Stop then Start restarts the 500 ms silence window; stopping the no-answer timer and
            // zeroing the count ends retries for the packet just answered.
            notReceivedTimer.Stop();
            notReceivedTimer.Start();
            notAnswerTimer.Stop();
            tryReceiveCount = 0;

            // notify, goodReceived and receivedType are cleared before each classification.
            notify = null;
            goodReceived = false;
            receivedType = IEC101ReceivedType.None;

            _receivePacket = new FT12Packet(data);
            // _sendPacket must already be set, so a reply can only be classified after SendPacket
            // has run; the switch below maps the reply code to a result.
            goodReceived = IsGoodReceived(_receivePacket.controlByte.FunctionCode);
            
            switch (_receivePacket.controlByte.FunctionCode)
            {
                case (byte)UnbalancedModeFunctionCodeSecondary.S2_ACK:
                    // An ACK gives RequestDataAllow only when the last packet was SEND/CONFIRM
                    // user data; ACKs to reset commands leave None.
                    if (_sendPacket.controlByte.FunctionCode == (byte)UnbalancedModeFunctionCodePrimary.S2_UserData)
                    {
                        receivedType = goodReceived ? IEC101ReceivedType.RequestDataAllow : IEC101ReceivedType.None;
                    }
                    break;
                case (byte)UnbalancedModeFunctionCodeSecondary.S2_NACK:
                    // A matching NACK is mapped to the same RequestDataAllow result as an ACK.
                    receivedType = goodReceived ? IEC101ReceivedType.RequestDataAllow : IEC101ReceivedType.None;
                    break;
                // Code 8 carries user data only when answering a class-1 data request.
                case (byte)UnbalancedModeFunctionCodeSecondary.S3_UserData:
                    if (_sendPacket.controlByte.FunctionCode == (byte)UnbalancedModeFunctionCodePrimary.S3_RequestUserDataClass1)
                    {
                        userDataReceived();
                    }
                    break;
                case (byte)UnbalancedModeFunctionCodeSecondary.S3_NACK_RequestedDataNotAvailable:
                    // DataNotAvailable is the result that ends old-data polling early in
                    // ReadOldReceived.
                    receivedType = goodReceived ? IEC101ReceivedType.DataNotAvailable : IEC101ReceivedType.None;
                    break;
                case (byte)UnbalancedModeFunctionCodeSecondary.S3_StatusOfLinkOrAccessDemand:
                    break;
                case (byte)UnbalancedModeFunctionCodeSecondary.LinkServiceNotImplemented:
                    break;
                case (byte)UnbalancedModeFunctionCodeSecondary.LinkServiceNotFunctioning:
                    break;
                case 10:
                    break;
                case 12:
                    break;
                case 13:
                    break;
            }

            // While old data is being drained, replies feed the polling loop and Received is not
            // raised for them.
            if(readOldData)
                ReadOldReceived(receivedType);
            else
            {
                if (Received != null)
                    Received(null, new IEC101PacketEventArgs(receivedType, receivedObject, notify));
            }
        }

        /// <summary>
        /// Decodes the ASDU of a class-1 reply. Only synchronization-type ASDUs are handled, and
        /// their timestamp is read from offset 0 of the ASDU data.
        /// </summary>
        private void userDataReceived()
        {
            //3.12
            Asdu answerAsdu;
            Timestamp ts;
            if (_receivePacket.userData != null && _receivePacket.userData.Length > 0)
            {
                answerAsdu = new Asdu(_receivePacket.userData);
                if (answerAsdu.TypeId == Asdu.TypeIdentification.SynchronizationCommand)
                {
                    // A sporadic synchronization ASDU is a time report from the device and is
                    // accepted whatever was sent; other causes must answer the activation held in
                    // _sendAsdu.
                    if (answerAsdu.COT == Asdu.CaseOfTransmition.Sporadic)
                    {
                        ts = new Timestamp(answerAsdu.Data, 0);
                        receivedType = IEC101ReceivedType.TimeReceived;
                        receivedObject = ts.DateTime;
                        return;
                    }
                    if (_sendAsdu != null)
                    {
                        if (answerAsdu.TypeId == _sendAsdu.TypeId)
                        {
                            if (_sendAsdu.COT == Asdu.CaseOfTransmition.Activation)
                            {
                                // ActivationConfirm means success, while Error and
                                // ActivationTerminate both map to TimeSynchError; in each case the
                                // time returned by the device is reported.
                                if (answerAsdu.COT == Asdu.CaseOfTransmition.ActivationConfirm)
                                {
                                    ts = new Timestamp(answerAsdu.Data, 0);
                                    receivedType = goodReceived ? IEC101ReceivedType.TimeSynchSuccess : IEC101ReceivedType.None;
                                    receivedObject = ts.DateTime;
                                }
                                else if (answerAsdu.COT == Asdu.CaseOfTransmition.Error)
                                {
                                    ts = new Timestamp(answerAsdu.Data, 0);
                                    receivedType = goodReceived ? IEC101ReceivedType.TimeSynchError : IEC101ReceivedType.None;
                                    receivedObject = ts.DateTime;
                                }
                                else if (answerAsdu.COT == Asdu.CaseOfTransmition.ActivationTerminate)
                                {
                                    ts = new Timestamp(answerAsdu.Data, 0);
                                    receivedType = goodReceived ? IEC101ReceivedType.TimeSynchError : IEC101ReceivedType.None;
                                    receivedObject = ts.DateTime;
                                }
                            }
                        }
                    }
                    else goodReceived = false;
                }
            }
        }

        /// <summary>
        /// Sets the goodReceived field and returns it. The result is true only when the reply code
        /// fits the last request: ACK or NACK after a reset or SEND/CONFIRM, or user data or
        /// NACK-no-data after a status, class-1 or class-2 request. Every other pair keeps the
        /// false set by PacketReceived.
        /// </summary>
        private bool IsGoodReceived(byte FunctionCode)
        {
            switch (FunctionCode)
            {
                case (byte)UnbalancedModeFunctionCodeSecondary.S2_ACK:
                    if (_sendPacket.controlByte.FunctionCode == (byte)UnbalancedModeFunctionCodePrimary.S2_ResetRemoteLink 
                        || _sendPacket.controlByte.FunctionCode == (byte)UnbalancedModeFunctionCodePrimary.S2_ResetUserProcess
                        || _sendPacket.controlByte.FunctionCode == (byte)UnbalancedModeFunctionCodePrimary.S2_UserData)
                    {
                        goodReceived = true;
                    }
                    break;
                case (byte)UnbalancedModeFunctionCodeSecondary.S2_NACK:
                    if (_sendPacket.controlByte.FunctionCode == (byte)UnbalancedModeFunctionCodePrimary.S2_ResetRemoteLink
                        || _sendPacket.controlByte.FunctionCode == (byte)UnbalancedModeFunctionCodePrimary.S2_ResetUserProcess
                        || _sendPacket.controlByte.FunctionCode == (byte)UnbalancedModeFunctionCodePrimary.S2_UserData)
                    {
                        goodReceived = true;
                    }
                    break;
                case (byte)UnbalancedModeFunctionCodeSecondary.S3_UserData:
                    if (_sendPacket.controlByte.FunctionCode == (byte)UnbalancedModeFunctionCodePrimary.S3_RequestStatusOfLink
                        || _sendPacket.controlByte.FunctionCode == (byte)UnbalancedModeFunctionCodePrimary.S3_RequestUserDataClass1
                        || _sendPacket.controlByte.FunctionCode == (byte)UnbalancedModeFunctionCodePrimary.S3_RequestUserDataClass2)
                    {
                        goodReceived = true;
                    }
                    break;
                case (byte)UnbalancedModeFunctionCodeSecondary.S3_NACK_RequestedDataNotAvailable:
                    if (_sendPacket.controlByte.FunctionCode == (byte)UnbalancedModeFunctionCodePrimary.S3_RequestStatusOfLink
                        || _sendPacket.controlByte.FunctionCode == (byte)UnbalancedModeFunctionCodePrimary.S3_RequestUserDataClass1
                        || _sendPacket.controlByte.FunctionCode == (byte)UnbalancedModeFunctionCodePrimary.S3_RequestUserDataClass2)
                    {
                        goodReceived = true;
                    }
                    break;
                case (byte)UnbalancedModeFunctionCodeSecondary.S3_StatusOfLinkOrAccessDemand:
                    break;
                case (byte)UnbalancedModeFunctionCodeSecondary.LinkServiceNotImplemented:
                    break;
                case (byte)UnbalancedModeFunctionCodeSecondary.LinkServiceNotFunctioning:
                    break;
                case 10:
                    break;
                case 12:
                    break;
                case 13:
                    break;
            }
            return goodReceived;
        }

        #region Commands

        /// <summary>
        /// Starts the old-data loop with one class-1 poll; ReadOldReceived decides what happens on
        /// each reply, and the pending command is left untouched.
        /// </summary>
        public void ReadOldData()
        {
            readOldDataCount = 0;
            SendGetUserData();
        }

        public void ReadOldReceived(IEC101ReceivedType type)
        {
            // Counting from the poll sent by ReadOldData, replies 1 to 5 raise the count to 5 and
            // each sends another poll, and reply 6 ends the loop. That makes at most six polls,
            // unless DataNotAvailable ends the loop sooner.
            if(readOldDataCount >= 5 || type == IEC101ReceivedType.DataNotAvailable)
            {
                readOldData = false;
                SendNextCommand();
            }
            else
            {
                readOldDataCount++;
                SendGetUserData();
            }
        }

        public void SendNextCommand()
        {
            // A pending synchronization is rebuilt rather than resent, so its timestamp is taken
            // at sending time, not when Synchronization stored it before the polling.
            if (_needSendCommand != null)
            {
                if (_needSendTypeId == Asdu.TypeIdentification.SynchronizationCommand)
                    SendSynchronization();
                else
                    SendPacket(_needSendCommand);
            }
            // Cleared after sending, so the next end of the polling loop has nothing to repeat.
            _needSendCommand = null;
        }

        /// <summary>
        /// Builds a fresh sync ASDU with current UTC plus timeOffset and sends it with
        /// SEND/CONFIRM user data.
        /// </summary>
        private void SendSynchronization()
        {
            //7.6.3.5
            _sendTime = new DateTime(DateTime.UtcNow.Ticks + timeOffset);
            Timestamp ts = new Timestamp(_sendTime);
            Asdu asdu = new Asdu(
                Asdu.TypeIdentification.SynchronizationCommand,
                Asdu.CaseOfTransmition.Activation,
                _address,
                ts.GetBytes());
            _sendAsdu = asdu;
            SendPacket(GetPacket(
                _sendPacket,
                (Byte)UnbalancedModeFunctionCodePrimary.S2_UserData,
                _address,
                asdu.GetBytes()));
        }

        public void SendCommand()
        {
            // With readOldData set, the pending command is only stored and goes out later through
            // SendNextCommand; otherwise it is sent at once.
            if (readOldData)
                ReadOldData();
            else
            SendPacket(_needSendCommand);
        }


        public void Synchronization(long TimeOffset)
        {
            // TimeOffset is in DateTime ticks: 36 000 000 000 ticks (3600 s × 10^7) moves the sent
            // time one hour ahead.
            timeOffset = TimeOffset;
            //7.6.3.5
            _sendTime = new DateTime(DateTime.UtcNow.Ticks + timeOffset);
            Timestamp ts = new Timestamp(_sendTime);
            Asdu asdu = new Asdu(
                Asdu.TypeIdentification.SynchronizationCommand,
                Asdu.CaseOfTransmition.Activation,
                _address,
                ts.GetBytes());
            _sendAsdu = asdu;
            // The packet is built now, but if old data must be read first, SendNextCommand builds
            // a new one with the same stored offset.
            _needSendTypeId = Asdu.TypeIdentification.SynchronizationCommand;
            _needSendCommand = GetPacket(
                _sendPacket,
                (Byte)UnbalancedModeFunctionCodePrimary.S2_UserData,
                _address,
                asdu.GetBytes());
            SendCommand();
        }

        public void GetUserData()
        {
            // The None type makes SendNextCommand send this stored request unchanged.
            _needSendTypeId = Asdu.TypeIdentification.None;
            _needSendCommand = GetPacket(_sendPacket, (Byte)UnbalancedModeFunctionCodePrimary.S3_RequestUserDataClass1, _address);
            SendCommand();
        }

        public void SendGetUserData()
        {
            // Sends a class-1 poll directly, bypassing the pending command; the old-data loop uses
            // it.
            SendPacket(GetPacket(_sendPacket, (Byte)UnbalancedModeFunctionCodePrimary.S3_RequestUserDataClass1, _address));
        }

        public void SendPacket(FT12Packet pack)
        {

            // The previous packet is kept in _sendPacketOld before being replaced. A null pack
            // leaves _sendPacket as it is, so the last packet is sent again.
            if (_sendPacket != null)
                _sendPacketOld = _sendPacket.Clone();

            if (pack != null)
                _sendPacket = pack.Clone();

            //Таймер генерации заново пакета до получения ответа
            notAnswerTimer.Stop();
            // Restarting the timer before Send gives each transmission its own 1 s reply window.
            notAnswerTimer.Start();
            Send(_sendPacket);
        }
        #endregion
    }

}
