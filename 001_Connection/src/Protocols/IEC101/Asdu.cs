using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.IEC101
{
    /// <summary>
    /// Application service data unit whose field widths come from static settings shared by every
    /// instance. Changing them mid-stream changes how all later frames are parsed and built.
    /// </summary>
    public class Asdu
    {
        #region Перечисления
        public enum TypeIdentification : byte
        {
            /// <summary>
            /// Не определен
            /// </summary>
            None = 0x00,
            /// <summary>
            /// Одноэлементная информация (1)
            /// </summary>
            SingleIndication = 0x01,
            /// <summary>
            /// Одноэлементная информация с меткой времени (2)
            /// </summary>
            SingleIndicationWith24BitTimestamp = 0x02,
            /// <summary>
            /// Двухэлементная информация (3)
            /// </summary>
            DoubleIndication = 0x03,
            /// <summary>
            /// Двухэлементная информация с меткой времени (4)
            /// </summary>
            DoubleIndicationWith24BitTimestamp = 0x04,
            /// <summary>
            /// Значение позиции отпайки (5)
            /// </summary>
            StepPosition = 0x05,
            /// <summary>
            /// Значение позиции отпайки с меткой времени (6)
            /// </summary>
            StepPositionWith24BitTimestamp = 0x06,
            /// <summary>
            /// Битовая последовательность из 32 бит (7)
            /// </summary>
            BitString = 0x07,
            /// <summary>
            /// Битовая последовательность из 32 бит с меткой времени (8)
            /// </summary>
            BitStringWith24BitTimestamp = 0x08,
            /// <summary>
            /// Измеренное значение, нормализованное значение (9)
            /// </summary>
            NormalizedMeasuredValue = 0x09,
            /// <summary>
            /// Измеренное значение, нормализованное значение с меткой времени (10)
            /// </summary>
            NormalizedMeasuredValueWith24BitTimestamp = 0x0A,
            /// <summary>
            /// Измеренное значение, масштабированное значение (11)
            /// </summary>
            ScaledMeasuredValue = 0x0B,
            /// <summary>
            /// Измеренное значение, масштабированное значение с меткой времени (12)
            /// </summary>
            ScaledMeasuredValueWith24BitTimestamp = 0x0C,
            /// <summary>
            /// Измеренное значение, короткий формат с плавающей точкой (13)
            /// </summary>
            FloatMeasuredValue = 0x0D,
            /// <summary>
            /// Измеренное значение, короткий формат с плавающей точкой с меткой времени (14)
            /// </summary>
            FloatMeasuredValueWith24BitTimestamp = 0x0E,
            /// <summary>
            /// Интегральные суммы (15)
            /// </summary>
            IntegratedTotal = 0x0F,
            /// <summary>
            /// Интегральные суммы с меткой времени (16)
            /// </summary>
            IntegratedTotalWith24BitTimestamp = 0x10,
            /// <summary>
            /// Событие срабатывания защиты с меткой времени (17)
            /// </summary>
            ProtectionInfoWith24BitTimestamp = 0x11,
            /// <summary>
            /// Упакованное событие пусков защиты с меткой времени (18)
            /// </summary>
            ProtectionStartPackedEventWith24BitTimestamp = 0x12,
            /// <summary>
            /// Упакованное событие выдачи команды отключения защиты с меткой времени (19)
            /// </summary>
            ProtectionTrippingPackedEventWith24BitTimestamp = 0x13,
            /// <summary>
            /// Упакованное одноэлементное состояние с детектом изменения состояния (20)
            /// </summary>
            PackedSingleIndicationWithStatusChangePointer = 0x14,
            /// <summary>
            /// Измеряемое значение, нормализованное значение, без дескриптора качества (21)
            /// </summary>
            NormalizedMeasuredValueWithoutQualityDescriptor = 0x15,
            /// <summary>
            /// Одноэлементная информация с меткой времени CP56Time2a (30)
            /// </summary>
            SingleIndicationWith56BitTimestamp = 0x1E,
            /// <summary>
            /// Двухэлементная информация с меткой времени CP56Time2a (31)
            /// </summary>
            DoubleIndicationWith56BitTimestamp = 0x1F,
            /// <summary>
            /// Значение позиции отпайки с меткой времени CP56Time2a (32)
            /// </summary>
            StepPositionWith56BitTimestamp = 0x20,
            /// <summary>
            /// Битовая последовательность из 32 бит с меткой времени CP56Time2a (33)
            /// </summary>
            BitStringWith56BitTimestamp = 0x21,
            /// <summary>
            /// Измеренное значение, нормализованное значение с меткой времени CP56Time2a (34)
            /// </summary>
            NormalizedMeasuredValueWith56BitTimestamp = 0x22,
            /// <summary>
            /// Измеренное значение, масштабированное значение с меткой времени CP56Time2a (35)
            /// </summary>
            ScaledMeasuredValueWith56BitTimestamp = 0x23,
            /// <summary>
            /// Измеренное значение, короткий формат с плавающей точкой с меткой времени CP56Time2a (36)
            /// </summary>
            FloatMeasuredValueWith56BitTimestamp = 0x24,
            /// <summary>
            /// Интегральные суммы с меткой времени CP56Time2a (37)
            /// </summary>
            IntegratedTotalWith56BitTimestamp = 0x25,
            /// <summary>
            /// Событие срабатывания защиты с меткой времени CP56Time2a (38)
            /// </summary>
            ProtectionInfoWith56BitTimestamp = 0x26,
            /// <summary>
            /// Упакованное событие пусков защиты с меткой времени CP56Time2a (39)
            /// </summary>
            ProtectionStartPackedEventWith56BitTimestamp = 0x27,
            /// <summary>
            /// Упакованное событие выдачи команды отключения защиты с меткой времени CP56Time2a (40)
            /// </summary>
            ProtectionTrippingPackedEventWith56BitTimestamp = 0x28,
            /// <summary>
            /// Команда однопозиционная простая (45)
            /// </summary>
            SingleCommand = 0x2D,
            /// <summary>
            /// Команда двухпозиционная простая (46)
            /// </summary>
            DoubleCommand = 0x2E,
            /// <summary>
            /// Команда на пошаговое регулирование (47)
            /// </summary>
            RegulatingStepCommand = 0x2F,
            /// <summary>
            /// Команда установки нормализованного значения (48)
            /// </summary>
            NormalizedSetPointCommand = 0x30,
            /// <summary>
            /// Команда установки масштабированного значения (49)
            /// </summary>
            ScaledSetPointCommand = 0x31,
            /// <summary>
            /// Команда установки значения с плавающей точкой (50)
            /// </summary>
            FloatSetPointCommand = 0x32,
            /// <summary>
            /// Битовая последовательность из 32 бит (51)
            /// </summary>
            BitStringCommand = 0x33,
            /// <summary>
            /// Окончание инициализации (70)
            /// </summary>
            EndInitializationCommand = 0x46,
            /// <summary>
            /// Команда Генеральный опрос (100)
            /// </summary>
            InterrogationCommand = 0x64,
            /// <summary>
            /// Команда опроса счетчика (101)
            /// </summary>
            EnergyInterrogationCommand = 0x65,
            /// <summary>
            /// Команда Чтение (102)
            /// </summary>
            ReadCommand = 0x66,
            /// <summary>
            /// Команда синхронизации часов (103)
            /// </summary>
            SynchronizationCommand = 0x67,
            /// <summary>
            /// Команда тестирования (104)
            /// </summary>
            TestCommand = 0x68,
            /// <summary>
            /// Команда сброса процесса (105)
            /// </summary>
            ResetCommand = 0x69,
            /// <summary>
            /// Команда задержки приобретения (106)
            /// </summary>
            DelayAcquisitionCommand = 0x6A,
            /// <summary>
            /// Параметр измерения, нормализованное значение (110)
            /// </summary>
            NormalizedMeasuredValueParameter = 0x6E,
            /// <summary>
            /// Параметр измерения, масштабированное значение (111)
            /// </summary>
            ScaledMeasuredValueParameter = 0x6F,
            /// <summary>
            /// Параметр измерения, короткий формат с плавающей точкой (112)
            /// </summary>
            FloatMeasuredValueParameter = 0x70,
            /// <summary>
            /// Активация параметров (113)
            /// </summary>
            ActivationParameter = 0x71,
            /// <summary>
            /// Файл готов (120)
            /// </summary>
            FileReady = 0x78,
            /// <summary>
            /// Секция готова (121)
            /// </summary>
            SectionReady = 0x79,
            /// <summary>
            /// Вызов файла /секции (122)
            /// </summary>
            FileCall = 0x7A,
            /// <summary>
            /// Последняя секция (123)
            /// </summary>
            LastSection = 0x7B,
            /// <summary>
            /// Подтверждение файла /секции (124)
            /// </summary>
            FileConfirm = 0x7C,
            /// <summary>
            /// Сегмент (125)
            /// </summary>
            Segment = 0x7D,
            /// <summary>
            /// Каталог (126)
            /// </summary>
            Directory = 0x7E
        }

        public enum CaseOfTransmition : ushort
        {
            /// <summary>
            /// Неопределенно
            /// </summary>
            None = 0,
            /// <summary>
            /// Периодическая, циклическая
            /// </summary>
            Periodic = 1,
            /// <summary>
            /// Фоновое сканирование
            /// </summary>
            BackgroundScan = 2,
            /// <summary>
            /// Спорадическая
            /// </summary>
            Sporadic = 3,
            /// <summary>
            /// Инициализированная
            /// </summary>
            Initialization = 4,
            /// <summary>
            /// Запрос или вызов
            /// </summary>
            RequestOrAnswer = 5,
            /// <summary>
            /// Активация
            /// </summary>
            Activation = 6,
            /// <summary>
            /// Подтверждение активации
            /// </summary>
            ActivationConfirm = 7,
            /// <summary>
            /// Деактивация
            /// </summary>
            Deactivation = 8,
            /// <summary>
            /// Подтверждение деактивации
            /// </summary>
            DeactivationConfirm = 9,
            /// <summary>
            /// Заверщение активации
            /// </summary>
            ActivationTerminate = 10,
            /// <summary>
            /// Неизвестный тип передачи (ошибка)
            /// </summary>
            Error = 71
        }
        #endregion

        #region Переменные
        // Static Data
        private static int addressLength = 2, cotLength = 2, infoObjAddressLength = 3;

        // Not static
        private TypeIdentification typeId;
        private byte varStructQualifier;
        private CaseOfTransmition cot;
        private ushort address;
        private uint objectAddress;
        private byte[] data;
        private ObjectInformation[] information;
        #endregion

        #region Свойства
        /// <summary>
        /// Суммарная длина управляющих полей ASDU
        /// </summary>
        public static int ControlLength
        {
            // With the default widths the header is 2 + 2 + 2 + 3 = 9 bytes: type, qualifier,
            // cause, common address and object address.
            get { return 2 + addressLength + cotLength + infoObjAddressLength; }
        }

        /// <summary>
        /// Признак типа ASDU
        /// </summary>
        public TypeIdentification TypeId
        {
            get => typeId;
            private set => typeId = value;
        }

        /// <summary>
        /// Область параметров структуры ASDU
        /// </summary>
        public byte VarStructQualifier
        {
            get => varStructQualifier;
            private set => varStructQualifier = value;
        }

        /// <summary>
        /// Поле причины передачи данных
        /// </summary>
        public CaseOfTransmition COT
        {
            get => cot;
            set => cot = value;
        }

        /// <summary>
        /// Общий адрес
        /// </summary>
        public ushort Address
        {
            get => address;
            set => address = value;
        }

        /// <summary>
        /// Адрес объекта информации
        /// </summary>
        public uint ObjectAddress
        {
            get => objectAddress;
            set => objectAddress = value;
        }

        /// <summary>
        /// Информация, передаваемая через ASDU
        /// </summary>
        public byte[] Data
        {
            get => data;
            set => data = value;
        }

        /// <summary>
        /// Длина пакета с учетом длины данных
        /// </summary>
        public byte Length
        {
            get
            {
                if (Data != null)
                {
                    // Room for the object address is always reserved, even when Data is null. With
                    // default widths and 4 data bytes the length is 9 + 4 = 13. The result never
                    // exceeds 249.
                    return (byte)Math.Min(2 + COTLength + AddressLength + InfoObjAddressLength + Data.Length, 249);
                }
                return (byte)(2 + COTLength + AddressLength + InfoObjAddressLength);
            }
        }

        /// <summary>
        /// Объекты информации, передаваемые через ASDU
        /// </summary>
        public ObjectInformation[] Information
        {
            get => information;
            private set => information = value;
        }

        /// <summary>
        /// Длина общего адреса
        /// </summary>
        public static int AddressLength
        {
            get { return addressLength; }
            set
            {
                // Only 1 or 2 is accepted. Any other value throws and leaves the current width
                // unchanged.
                if (value != 1 && value != 2)
                {
                    throw new ArgumentOutOfRangeException("Длина общего адреса может принимать значения 1 и 2");
                }
                addressLength = value;
            }
        }

        /// <summary>
        /// Длина причины передачи
        /// </summary>
        public static int COTLength
        {
            get { return cotLength; }
            set
            {
                // Only 1 or 2 is accepted. Any other value throws and leaves the current width
                // unchanged.
                if (value != 1 && value != 2)
                {
                    throw new ArgumentOutOfRangeException("Длина причины передачи может принимать значения 1 и 2");
                }
                cotLength = value;
            }
        }

        /// <summary>
        /// Длина адреса объекта информации
        /// </summary>
        public static int InfoObjAddressLength
        {
            get { return infoObjAddressLength; }
            set
            {
                // Only 1, 2 or 3 is accepted. Any other value throws and leaves the current width
                // unchanged.
                if (value != 1 && value != 2 && value != 3)
                {
                    throw new ArgumentOutOfRangeException("Длина адреса объекта информации может принимать значения 1, 2 или 3");
                }
                infoObjAddressLength = value;
            }
        }
        #endregion

        #region Конструкторы и методы
        /// <summary>
        /// Конструктор для ASDU
        /// </summary>
        /// <param name="typeId">Признак типа ASDU</param>
        /// <param name="cot">Причина передачи данных</param>
        /// <param name="address">Общий адрес</param>
        /// <param name="data">Информация с пакета</param>
        public Asdu(TypeIdentification typeId, CaseOfTransmition cot, ushort address, byte[] data)
            : this(typeId, cot, address, 0, data)
        { }

        /// <summary>
        /// Конструктор для ASDU
        /// </summary>
        /// <param name="typeId">Признак типа ASDU</param>
        /// <param name="cot">Причина передачи данных</param>
        /// <param name="address">Общий адрес</param>
        /// <param name="objectAddress">Адрес объекта информации</param>
        /// <param name="data">Информация с пакета</param>
        public Asdu(TypeIdentification typeId, CaseOfTransmition cot, ushort address, uint objectAddress, byte[] data)
        {
            TypeId = typeId;
            // A built ASDU always carries a qualifier of 1 and no Information array, so
            // Information stays null.
            VarStructQualifier = 1;
            COT = cot;
            Address = address;
            ObjectAddress = objectAddress;
            Data = data;
        }


        /// <summary>
        /// Parses a byte image using the current static widths. Throws on null input or input
        /// shorter than the header.
        /// </summary>
        public Asdu(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            // This minimum covers only type, qualifier, cause and common address. The object
            // address is length-checked later, and only for the types that AnalyzeInformation
            // parses.
            if (data.Length < 2 + COTLength + AddressLength)
                throw new ArgumentException("Длина пакета ASDU меньше длины его заголовка", "data");

            int index = 0;
            TypeId = (Asdu.TypeIdentification)data[index];
            index++;
            VarStructQualifier = data[index];
            index++;
            switch (COTLength)
            {
                case (1):
                    COT = (CaseOfTransmition)data[index];
                    break;
                case (2):
                    // The second byte is the originator address, not part of the cause.
                    COT = (CaseOfTransmition)data[index];
                    break;
            }
            // When the cause is two bytes wide this also steps past the originator byte.
            index += COTLength;
            switch (AddressLength)
            {
                case (1):
                    Address = data[index];
                    break;
                case (2):
                    // BitConverter uses host byte order, which is little-endian on common
                    // platforms, so the low address byte comes first.
                    Address = BitConverter.ToUInt16(data, index);
                    break;
            }
            index += AddressLength;

            // For types AnalyzeInformation does not handle, index stays at the object address.
            // Data then begins with the object address bytes, and ObjectAddress stays 0.
            index = AnalyzeInformation(data, index);

            // Data stays null when nothing follows the parsed objects.
            if (data.Length > index)
            {
                Data = new byte[data.Length - index];
                Array.Copy(data, index, Data, 0, Data.Length);
            }
        }

        /// <summary>
        /// Конвертация пакета ASDU в массив байт
        /// </summary>
        /// <returns>Массив байт ASDU</returns>
        public byte[] GetBytes()
        {
            // Sized by Length, so the buffer always has room for the full header: at least 9 bytes
            // with the default widths.
            int index = 0;
            byte[] value = new byte[Length];

            value[index] = (byte)TypeId;
            index++;
            value[index] = VarStructQualifier;
            index++;
            switch (COTLength)
            {
                case (1):
                    value[index] = (byte)COT;
                    break;
                case (2):
                    // For every defined cause the high byte, which is written second, is zero, so
                    // the originator address goes out as 0.
                    BitConverter.GetBytes((ushort)COT).CopyTo(value, index);
                    break;
            }
            index += COTLength;
            switch (AddressLength)
            {
                case (1):
                    value[index] = (byte)Address;
                    break;
                case (2):
                    BitConverter.GetBytes(Address).CopyTo(value, index);
                    break;
            }
            index += AddressLength;
            switch (InfoObjAddressLength)
            {
                case (1):
                    value[index] = (byte)(ObjectAddress & 0x000000FF);
                    break;
                case (2):
                    BitConverter.GetBytes((ushort)(ObjectAddress & 0x0000FFFF)).CopyTo(value, index);
                    break;
                case (3):
                    // Takes the low three bytes of the little-endian value, so 0x012345 is written
                    // as 45 23 01.
                    byte[] bytes = BitConverter.GetBytes(ObjectAddress & 0x00FFFFFF);
                    for (int i = 0; i < 3; i++)
                    {
                        value[index + i] = bytes[i];
                    }
                    break;
            }
            index += InfoObjAddressLength;
            if (Data != null)
            {
                Array.Copy(Data, 0, value, index, Data.Length);
            }
            return value;
        }


        /// <summary>
        /// Анализ информации объектов, задействованных в текущем пакете
        /// </summary>
        /// <param name="data">Пакет данных</param>
        /// <param name="index">Позиция анализа</param>
        /// <returns></returns>
        private int AnalyzeInformation(byte[] data, int index)
        {
            // The whole qualifier byte is taken as the object count, so this array can hold up to
            // 255 entries. Types not handled below leave every entry null.
            Information = new ObjectInformation[VarStructQualifier];

            switch (TypeId)
            {
                case (TypeIdentification.SynchronizationCommand):
                    // Clock synchronization needs a qualifier of at least 1 and carries one
                    // object: its address and a 7-byte CP56Time2a time. Any further objects named
                    // by the qualifier are not read.
                    if (Information.Length == 0 || data.Length - index < InfoObjAddressLength + 7)
                        throw new ArgumentException("Недостаточная длина пакета для команды синхронизации часов", "data");
                    Timestamp timestamp = null;
                    ObjectAddress = GetObjectAddress(data, index);
                    index += InfoObjAddressLength;
                    timestamp = new Timestamp(data, index);
                    Information[0] = new ObjectInformation103(ObjectAddress, timestamp);
                    break;
                case (TypeIdentification.ScaledMeasuredValueWith56BitTimestamp):
                    uint objAddress = 0;
                    uint scaled = 0;
                    Timestamp timeStamp = null;
                    // Each object takes the address, a 2-byte scaled value, 1 quality byte and a
                    // 7-byte time, so IOA + 10 bytes. With a 3-byte address and a qualifier of 2
                    // that is 26 bytes.
                    if (data.Length - index < VarStructQualifier * (InfoObjAddressLength + 10))
                        throw new ArgumentException("Недостаточная длина пакета для указанного числа объектов информации", "data");
                    for (int i = 0; i < VarStructQualifier; i++)
                    {
                        objAddress = GetObjectAddress(data, index);
                        index += InfoObjAddressLength;
                        // ObjectAddress is set only when there is a single object; otherwise it
                        // keeps its previous value.
                        if (VarStructQualifier == 1)
                            ObjectAddress = objAddress; 
                        // The scaled value is read as an unsigned 16-bit number.
                        scaled = BitConverter.ToUInt16(data, index);
                        index += 2;
                        // Skips the quality descriptor byte.
                        index++; 
                        timeStamp = new Timestamp(data, index);
                        index += 7;
                        Information[i] = new ObjectInformation35(objAddress, scaled, timeStamp);
                    }
                    break;
            }
            // Returns the position just past the last parsed object, which becomes the start of
            // Data.
            return index;
        }


        /// <summary>
        /// Получить адрес объекта информации
        /// </summary>
        /// <param name="data">Пакет</param>
        /// <param name="index">Позиция первого байта адреса объекта</param>
        /// <returns></returns>
        private uint GetObjectAddress(byte[] data, int index)
        {
            switch (InfoObjAddressLength)
            {
                case (1):
                    return data[index];
                case (2):
                    return BitConverter.ToUInt16(data, index);
                case (3):
                    // The three address bytes go into a zeroed 4-byte buffer so the top byte is 0.
                    // Example: 45 23 01 reads as 0x012345.
                    byte[] value = new byte[4];
                    Array.Copy(data, index, value, 0, 3);
                    return BitConverter.ToUInt32(value, 0);
                default:
                    return 0;
            }
        }
        #endregion
    }
}
