using System;

using CSharpRunUtils;


namespace QuadeDor.cerberus_run.TreeBuilder
{
    /// <summary>
    /// Запись из файла.
    /// </summary>
    internal class Record
    {
        /// <summary>
        /// Части адреса.
        /// </summary>
        [Flags]
        internal enum AddressParts
        {
            /// <summary>
            /// Указать идентификатор станции.
            /// </summary>
            StationID = 1 << 0,

            /// <summary>
            /// Указать номер линии.
            /// </summary>
            LineID = 1 << 1,

            /// <summary>
            /// Указать точку.
            /// </summary>
            PointID = 1 << 2,

            /// <summary>
            /// Указать номер канала.
            /// </summary>
            ChannelID = 1 << 3,

            /// <summary>
            /// Указать тип устройства.
            /// </summary>
            DeviceType = 1 << 4,


            /// <summary>
            /// Адрес до идентификатора станции включительно.
            /// </summary>
            ToStationID = StationID,

            /// <summary>
            /// Адрес до номера линии включительно.
            /// </summary>
            ToLineID = StationID + LineID,

            /// <summary>
            /// Адрес до точки включительно.
            /// </summary>
            ToPointID = StationID + LineID + PointID,

            /// <summary>
            /// Адрес до номера канала включительно.
            /// </summary>
            ToChannelID = StationID + LineID + PointID + ChannelID,
        }


        /// <summary>
        /// Устройство Церберус.
        /// </summary>
        internal const int CERBERUS = 3;


        /// <summary>
        /// Основное питание.
        /// </summary>
        internal const int MAIN_POWER = 14;

        /// <summary>
        /// Резервное питание.
        /// </summary>
        internal const int RSRV_POWER = 15;

        /// <summary>
        /// Батарея.
        /// </summary>
        internal const int BATTERY = 16;


        /// <summary>
        /// ИОС.
        /// </summary>
        internal const int IOS = 1;

        /// <summary>
        /// ИО НАЦ.
        /// </summary>
        internal const int IO_NAC = 13;

        /// <summary>
        /// ИО 1.
        /// </summary>
        internal const int IO1 = 9;

        /// <summary>
        /// ИО 2.
        /// </summary>
        internal const int IO2 = 8;


        /// <summary>
        /// Внешний блок.
        /// </summary>
        internal const int EXT_PORT = 6;


        /// <summary>
        /// Внешнее устройство.
        /// </summary>
        internal const int EXT_DEVICE = 252;


        /// <summary>
        /// Линия FDCI.
        /// </summary>
        internal const int LINE = 2;

        /// <summary>
        /// ИУ FDCL.
        /// </summary>
        internal const int FDCL = 7;

        /// <summary>
        /// ИУ FDO.
        /// </summary>
        internal const int FDO = 1;

        /// <summary>
        /// ИУ FDCIO_2.
        /// </summary>
        internal const int FDCIO_2 = 6;

        /// <summary>
        /// FDCIO_2.Вход (3 входа).
        /// </summary>
        internal const int FDCIO_2_I = 1;

        /// <summary>
        /// FDCIO_2.Вход (2 входа).
        /// </summary>
        internal const int FDCIO_2_I_2 = 4;

        /// <summary>
        /// FDCIO_2.Вход (1 вход).
        /// </summary>
        internal const int FDCIO_2_I_3 = 5;

        /// <summary>
        /// FDCIO_2.Выход.
        /// </summary>
        internal const int FDCIO_2_O = 2;

        /// <summary>
        /// FDCIO_2.Выход (2 выхода).
        /// </summary>
        internal const int FDCIO_2_O_2 = 3;

        /// <summary>
        /// ИУ FDT.
        /// </summary>
        internal const int FDT = 2;

        /// <summary>
        /// ИУ FDM.
        /// </summary>
        internal const int FDM = 3;

        /// <summary>
        /// ИУ FDCI_2.
        /// </summary>
        internal const int FDCI_2 = 5;

        /// <summary>
        /// FDCI_2.Вход (3 входа).
        /// </summary>
        internal const int FDCI_2_I = 1;

        /// <summary>
        /// FDCI_2.Вход (2 входа).
        /// </summary>
        internal const int FDCI_2_I_2 = 5;


        /// <summary>
        /// Идентификатор панели.
        /// </summary>
        internal byte StationID { get; private set; }

        /// <summary>
        /// Идентификатор линии.
        /// </summary>
        internal UInt16 LineID { get; private set; }

        /// <summary>
        /// Идентификатор точки.
        /// </summary>
        internal UInt32 PointID { get; private set; }

        /// <summary>
        /// Номер канала.
        /// </summary>
        internal byte ChannelID { get; private set; }


        /// <summary>
        /// Тип устройства.
        /// </summary>
        internal int DeviceType { get; private set; }


        /// <summary>
        /// Имя устройства.
        /// </summary>
        internal string Name { get; private set; }


        /// <summary>
        /// Создание записи из файла.
        /// </summary>
        private Record()
        {
        }

        /// <summary>
        /// Проверка записи на валидность запрашиваемым параметрам.
        /// </summary>
        /// <param name="addressPart">До какой части адреса проверять.</param>
        /// <param name="deviceType">Тип устройства.</param>
        /// <returns>
        /// Проверка записи на валидность запрашиваемым параметрам.
        /// </returns>
        public bool IsValid(AddressParts addressPart, int deviceType)
        {
            // Each address part must be non-zero exactly when its flag is set, so ToLineID matches
            // only rows with a station and line but zero point and channel.
            return isValidValue(addressPart.HasFlag(AddressParts.StationID), StationID) &&
                isValidValue(addressPart.HasFlag(AddressParts.LineID), LineID) &&
                isValidValue(addressPart.HasFlag(AddressParts.PointID), PointID) &&
                isValidValue(addressPart.HasFlag(AddressParts.ChannelID), ChannelID) && 
                (deviceType == DeviceType);
        }

        /// <summary>
        /// Проверка проверяемого значения просматриваемого адресса.
        /// </summary>
        /// <param name="val1">Значение просматриваемоего адреса.</param>
        /// <param name="val2">Значение проверяемого адреса.</param>
        /// <returns>
        /// Проверка проверяемого значения просматриваемого адресса.
        /// </returns>
        private bool isValidValue(bool val1, UInt32 val2)
        {
            // Zero means the address part is absent; a set flag demands a non-zero value and a
            // cleared flag demands zero.
            return val1 == (val2 != 0);
        }

        /// <summary>
        /// Описание записи в текстовом формате.
        /// </summary>
        /// <returns>
        /// Описание записи в текстовом формате.
        /// </returns>
        public override string ToString()
        {
            // The name is left out of the text form, which shows only the address and device type.
            return string.Format("[{0} {1} {2} {3} {4}]", StationID, LineID, PointID, ChannelID, DeviceType);
        }


        /// <summary>
        /// Парсинг записи из файла.
        /// </summary>
        /// <param name="stationID">Идентификатор панели.</param>
        /// <param name="lineId">Идентификатор линии.</param>
        /// <param name="pointId">Идентификатор точки.</param>
        /// <param name="channelId">Номер канала.</param>
        /// <param name="deviceType">Тип устройства.</param>
        /// <param name="name">Имя устройства.</param>
        /// <returns>
        /// Запись из файла. 
        /// </returns>
        public static Record Parse(int stationID, int lineId, float pointId, int channelId, int deviceType, string name)
        {
            Record record = new Record();

            try
            {
                // Convert.ToByte and ToUInt16 throw OverflowException for negative or too-large
                // values, for example station 300, and the row is then rejected.
                record.StationID = Convert.ToByte(stationID);
                record.LineID = Convert.ToUInt16(lineId);
                // Convert.ToUInt32 on a float rounds to the nearest integer, so 12.6 becomes 13
                // and a negative point ID throws.
                record.PointID = Convert.ToUInt32(pointId);
                record.ChannelID = Convert.ToByte(channelId);
                record.DeviceType = deviceType;
                record.Name = name;
            }
            catch (Exception exception)
            {
                Logging.Error(exception);
                // Null tells the caller to skip this row instead of failing the whole file.
                return null;
            }

            return record;
        }
    }
}
