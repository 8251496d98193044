using System;
using System.Text;

using CSharpRunUtils;


namespace QuadeDor.cerberus_run.Protocol
{
    /// <summary>
    /// Прикладной блок.
    /// </summary>
    internal class ApplicationUnit
    {
        /// <summary>
        /// Тип прикладного блока.
        /// </summary>
        internal enum SubFrameTypes
        {
            /// <summary>
            /// Конфигурационный
            /// </summary>
            Configuration,
            
            /// <summary>
            /// Статус.
            /// </summary>
            Status,

            /// <summary>
            /// Режим.
            /// </summary>
            Mode,

            /// <summary>
            /// Команда.
            /// </summary>
            Command
        }


        /// <summary>
        /// Коомамда.
        /// </summary>
        internal enum Commands
        {
            /// <summary>
            /// Перевод ИУ в режим тревоги.
            /// </summary>
            Activate = 1,

            /// <summary>
            /// Перевод ИУ в режим дежурный.
            /// </summary>
            Deactivate = 2,

            /// <summary>
            /// Перевод ИУ в режим внимание (или вкл. всех ВУ).
            /// </summary>
            Enable = 3,

            /// <summary>
            /// Отключает указанный ИУ, при котором перемеции его нет в памяти.
            /// </summary>
            Disable = 4,

            /// <summary>
            /// Перевод ИУ в режим проверка.
            /// </summary>
            Test = 10,

            /// <summary>
            /// Перевод ИУ в режим обход.
            /// </summary>
            WalkTest = 11,

            /// <summary>
            /// Перемеции ИУ восстановления после НЕ ОТВ, РАЗРЫВ, КЗ.
            /// </summary>
            Restore = 12,

            /// <summary>
            /// Включить индикацию на ИУ сработки ПУ.
            /// </summary>
            ActivateLed = 13,

            /// <summary>
            /// Отключить индикацию на ИУ сработки ПУ.
            /// </summary>
            DeactivateLed = 14,

            /// <summary>
            /// Перевод указанного ВУ (NAC) в ручной режим.
            /// </summary>
            Manual = 5,

            /// <summary>
            /// Перевод указанного ВУ (NAC) в автоматический режим.
            /// </summary>
            Auto = 6,

            /// <summary>
            /// Квитирование звука и пульсации индикаторов сработки.
            /// </summary>
            Silence = 7,

            /// <summary>
            /// Сброс.
            /// </summary>
            Reset = 8,

            /// <summary>
            /// Подтверждение снятия событий тревоги и неисправности.
            /// </summary>
            AcknowledgeEvents = 48,

            /// <summary>
            /// Выдать сводку всех тревог или предупреждений в системе.
            /// </summary>
            ReportAllEvents = 49,

            /// <summary>
            /// Синхронизация времени.
            /// </summary>
            SynchronizeTime = 50
        }

        /// <summary>
        /// Состояние.
        /// </summary>
        internal enum Statuses
        {
            /// <summary>
            /// Тревога.
            /// </summary>
            Alarm = 0x0001, 

            /// <summary>
            /// КЗ.
            /// </summary>
            TroubleShort = 0x000C, 

            /// <summary>
            /// Обрыв.
            /// </summary>
            TroubleOpen = 0x0014,

            /// <summary>
            /// Заземление.
            /// </summary>
            TroubleGrounding = 0x001C, 

            /// <summary>
            /// Отсутствие связи.
            /// </summary>
            TroubleCommunication = 0x0024, 

            /// <summary>
            /// Перегрузка.
            /// </summary>
            TroubleOverload = 0x002C, 
            /// <summary>
            /// Bit 0 is the alarm bit; the trouble codes all have bit 2 set and differ in bits 3 to
            /// 6, for example short 0x0C and open 0x14.
            /// </summary>
            TroubleOther = 0x0034,

            /// <summary>
            /// Не норма.
            /// </summary>
            TroubleParametr = 0x0044,

            /// <summary>
            /// Отсутствие питания.
            /// </summary>
            TroubleNoVoltage = 0x004C,

            /// <summary>
            /// Активный.
            /// </summary>
            Active = 0x0100,

            /// <summary>
            /// Активный квитированный.
            /// </summary>
            ActiveConfirm = 0x0300, 

            /// <summary>
            /// Активный не квитированный.
            /// </summary>
            ActiveNoConform = 0x0500,

            /// <summary>
            /// Квитированный.
            /// </summary>
            Confirm = 0x0200,

            /// <summary>
            /// Отключён.
            /// </summary>
            Disable = 0x1000, 

            /// <summary>
            /// ОАК.
            /// </summary>
            SupervisionActive = 0x2000,

            /// <summary>
            /// Норма.
            /// </summary>
            Normal = 0x0000, 

            /// <summary>
            /// Неизвестное.
            /// </summary>
            Unknown = 0xFFFF
        }

        /// <summary>
        /// Режим.
        /// </summary>
        internal enum Modes
        {
            /// <summary>
            /// Режим обмена по прямому уровню 1 (разрешен).
            /// </summary>
            ExchangeLevel1 = 0x0002, 

            /// <summary>
            /// Режим обмена по прямому уровню 2 (разрешен).
            /// </summary>
            ExchangeLevel2 = 0x0004, 

            /// <summary>
            /// Режим обмена по прямому уровню 3 (разрешен).
            /// </summary>
            ExchangeLevel3 = 0x0006, 

            /// <summary>
            /// Режим обмена прикладных блоков из одного кадра (разрешен).
            /// </summary>
            ExchangeNormal = 0x8000, 

            /// <summary>
            /// Норма.
            /// </summary>
            Normal = 0x0000,

            /// <summary>
            /// Проверка.
            /// </summary>
            Test = 0x0008, 

            /// <summary>
            /// Обход.
            /// </summary>
            WalkTest = 0x0010,

            /// <summary>
            /// Режим индикации сработки.
            /// </summary>
            Led = 0x0020, 
            /// <summary>
            /// These combine a test mode with the LED bit 0x0020: 0x0008 | 0x0020 is 0x0028 and
            /// 0x0010 | 0x0020 is 0x0030.
            /// </summary>
            TestLed = 0x0028, 
            WalkTestLed = 0x0030, 
            UnConfigure = 0x0040, 
            Unknown = 0x0080, 
            TypeMismatch = 0x0100, 

            /// <summary>
            /// Автоматический режим работы ВУ.
            /// </summary>
            Auto = 0x0200,

            /// <summary>
            /// Ручной режим работы ВУ.
            /// </summary>
            Manual = 0x0201,

            /// <summary>
            /// The OR with zero leaves 0x2000 and 0x4000; these flag a normal mode combined with an
            /// unconfigured or mismatched device.
            /// </summary>
            UnConfigureNormal = 0x2000 | 0x0000, 
            MismatchNormal = 0x4000 | 0x0000, 
        }

        /// <summary>
        /// Серийный номер.
        /// </summary>
        internal UInt16 SerialNumber { get; set; }

        /// <summary>
        /// Тип Прикладного блока.
        /// </summary>
        internal ApplicationUnit.SubFrameTypes SubFrameType { get; set; }


        /// <summary>
        /// Адрес станции.
        /// </summary>
        internal byte StationAddress { get; set; }

        /// <summary>
        /// Адрес линии.
        /// </summary>
        internal UInt16 LineAddress { get; set; }

        /// <summary>
        /// Идентификатор устройства.
        /// </summary>
        internal UInt32 DeviceID { get; set; }

        /// <summary>
        /// Номер канала.
        /// </summary>
        internal byte ChannelNumber { get; set; }


        /// <summary>
        /// Статус устройства (если SubFrameType == Status).
        /// </summary>
        internal ApplicationUnit.Statuses Status { get; set; }


        /// <summary>
        /// Режим устройства (если SubFrameType == Mode).
        /// </summary>
        internal ApplicationUnit.Modes Mode { get; set; }


        /// <summary>
        /// Команда устройству (если SubFrameType == Command).
        /// </summary>
        internal ApplicationUnit.Commands Command { get; set; }


        /// <summary>
        /// Год.
        /// </summary>
        internal byte Year { get; set; }

        /// <summary>
        /// Месяц.
        /// </summary>
        internal byte Month { get; set; }

        /// <summary>
        /// День.
        /// </summary>
        internal byte Day { get; set; }

        /// <summary>
        /// Час.
        /// </summary>
        internal byte Hour { get; set; }

        /// <summary>
        /// Минута.
        /// </summary>
        internal byte Minute { get; set; }

        /// <summary>
        /// Секунда.
        /// </summary>
        internal byte Second { get; set; }



        /// <summary>
        /// Создание объекта "Прикладной блок".
        /// </summary>
        public ApplicationUnit()
        {
            SerialNumber = 0;
            SubFrameType = SubFrameTypes.Configuration;

            StationAddress = 0;
            LineAddress = 0;
            DeviceID = 0;
            ChannelNumber = 0;

            // The defaults are the first enum member or zero, not a meaningful state; SubFrameType
            // decides which of Status, Mode and Command is read.
            Status = Statuses.Alarm;
            Mode = Modes.Normal;
            Command = Commands.Activate;

            Year = 0;
            Month = 0;
            Day = 0;
            Hour = 0;
            Minute = 0;
            Second = 0;
        }


        /// <summary>
        /// Получить объект DateTime из полей Year, Month, Day, Hour, Minute, Second.
        /// </summary>
        /// <returns></returns>
        public DateTime GetDateTime()
        {
            // An all-zero date means no time was sent and maps to DateTime.MinValue rather than an
            // error.
            if ((Year == 0) && (Month == 0) && (Day == 0))
            {
                return DateTime.MinValue;
            }

            try
            {
                // Year holds only two digits, so 24 becomes 2024 here.
                return new DateTime(
                    2000 + Year, 
                    Month, 
                    Day,
                    Hour, 
                    Minute, 
                    Second);
            }
            catch
            {
                // Out-of-range fields such as month 13 make the DateTime constructor throw; the
                // unit is logged and MinValue returned.
                Logging.Error("Bad DataTime: {0}", this);
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Описание прикладного блока в текстовом формате.
        /// </summary>
        /// <returns>
        /// Описание прикладного блока в текстовом формате.
        /// </returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder("[");
            builder.AppendFormat("{0}, ", SerialNumber);
            builder.AppendFormat("{0}, ", SubFrameType);
            builder.AppendFormat("0x{0:X}, ", StationAddress);
            builder.AppendFormat("0x{0:X}, ", LineAddress);
            builder.AppendFormat("0x{0:X}, ", DeviceID);
            builder.AppendFormat("0x{0:X}, ", ChannelNumber);

            switch (SubFrameType)
            {
                case SubFrameTypes.Status:
                    builder.AppendFormat("{0}, ", Status);
                    break;

                case SubFrameTypes.Mode:
                    builder.AppendFormat("{0}, ", Mode);
                    break;

                case SubFrameTypes.Command:
                    builder.AppendFormat("{0}, ", Command);
                    break;

                case SubFrameTypes.Configuration:
                    builder.AppendFormat("None, ");
                    break;

                default:
                    // Reached only for a SubFrameType value outside the enum, so all three fields
                    // are shown.
                    builder.AppendFormat("{0} || {1} || {2}, ", Status, Mode, Command);
                    break;
            }

            builder.AppendFormat("{0}.{1}.{2} {3}:{4}:{5}", Year, Month, Day, Hour, Minute, Second);
            builder.Append("]");
            return builder.ToString();
        }
    }
}
