using System;
using System.Collections.Generic;
using System.Text;


namespace QuadeDor.cerberus_run.Protocol
{
    /// <summary>
    /// Пакет.
    /// </summary>
    internal class Packet
    {
        /// <summary>
        /// Направление кадра.
        /// </summary>
        internal enum FrameDirections
        {
            /// <summary>
            /// От станции.
            /// </summary>
            FromStation = 0x80,

            /// <summary>
            /// К станции.
            /// </summary>
            ToStation = 0x00
        }

        /// <summary>
        /// Тип кадра.
        /// </summary>
        internal enum FrameTypes
        {
            /// <summary>
            /// Информационный.
            /// </summary>
            Information = 0x00,

            /// <summary>
            /// Надзорный.
            /// </summary>
            Supervision = 0x01
        }

        /// <summary>
        /// Тип надзорного кадра.
        /// </summary>
        internal enum SupervisionFrameTypes
        {
            /// <summary>
            /// Опрос.
            /// </summary>
            Polling = 0x00,

            /// <summary>
            /// АСК. Положительное квитирование.
            /// </summary>
            ACK = 0x04,

            /// <summary>
            /// НДЗ. Отрицательное квитирование.
            /// </summary>
            NAK = 0x08
        }


        /// <summary>
        /// Направление кадра.
        /// </summary>
        internal Packet.FrameDirections FrameDirection { get; set; }

        /// <summary>
        /// Тип кадра.
        /// </summary>
        internal Packet.FrameTypes FrameType { get; set; }


        /// <summary>
        /// Тип надзорного кадра.
        /// </summary>
        internal Packet.SupervisionFrameTypes SupervisionFrameType { get; set; }


        /// <summary>
        /// Список прикладных блоков.
        /// </summary>
        internal List<ApplicationUnit> ApplicationUnits { get; private set; }


        /// <summary>
        /// Создание объекта "Пакет".
        /// </summary>
        public Packet()
        {
            FrameDirection = FrameDirections.FromStation;
            FrameType = FrameTypes.Information;
            SupervisionFrameType = SupervisionFrameTypes.Polling;
            ApplicationUnits = new List<ApplicationUnit>();
        }


        /// <summary>
        /// Описание пакета в текстовом формате.
        /// </summary>
        /// <returns>
        /// Описание пакета в текстовом формате.
        /// </returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder("[");
            builder.AppendFormat("{0}, ", FrameDirection);
            builder.AppendFormat("{0}, ", FrameType);
            builder.AppendFormat("{0}, ", SupervisionFrameType);

            foreach (ApplicationUnit applicationUnit in ApplicationUnits)
            {
                builder.AppendFormat("{0}, ", applicationUnit);
            }

            // This removes the trailing ", " left by the last append; with no units it removes the
            // separator after SupervisionFrameType instead.
            builder.Remove(builder.Length - 2, 2);
            builder.Append("]");
            return builder.ToString();
        }


        /// <summary>
        /// Создание пакета с командой. 
        /// </summary>
        /// <param name="command">Команда.</param>
        /// <param name="serialNumber">Серийный номер пакета.</param>
        /// <param name="stationAddress">Адрес панели.</param>
        /// <param name="lineAddress">Адрес линии.</param>
        /// <param name="deviceId">Номер устройства.</param>
        /// <param name="channelNumber">Канал ВУ</param>
        /// <returns></returns>
        public static Packet Command(ApplicationUnit.Commands command, UInt16 serialNumber, byte stationAddress,
            UInt16 lineAddress = 0, UInt32 deviceId = 0, byte channelNumber = 0)
        {
            // Command packets are marked FromStation, the same direction the constructor already
            // sets.
            return new Packet
            {
                FrameDirection = FrameDirections.FromStation, 
                FrameType = FrameTypes.Information, 

                ApplicationUnits = new List<ApplicationUnit>
                { 
                    new ApplicationUnit
                    {
                        SerialNumber = serialNumber, 
                        StationAddress = stationAddress,
                        LineAddress = lineAddress,
                        DeviceID = deviceId,
                        ChannelNumber = channelNumber,
                        Command = command,
                        SubFrameType = ApplicationUnit.SubFrameTypes.Command
                    }
                }
            };
        }

        /// <summary>
        /// Создать пакет синхронизации времени.
        /// </summary>
        /// <param name="serialNumber">Серийный номер пакета.</param>
        /// <param name="stationAddress">Адрес панели.</param>
        /// <param name="time">Время.</param>
        /// <returns></returns>
        public static Packet CommandSynchronizeTime(UInt16 serialNumber, byte stationAddress, DateTime time)
        {
            return new Packet
            {
                FrameDirection = FrameDirections.FromStation, 
                FrameType = FrameTypes.Information, 

                ApplicationUnits = new List<ApplicationUnit>
                { 
                    new ApplicationUnit
                    {
                        SerialNumber = serialNumber, 
                        StationAddress = stationAddress, 
                        SubFrameType = ApplicationUnit.SubFrameTypes.Command,

                        Command = ApplicationUnit.Commands.SynchronizeTime, 
                        Year = (byte)(time.Year % 100), 
                        Month = (byte)time.Month, 
                        Day = (byte)time.Day,
                        Hour = (byte)time.Hour, 
                        Minute = (byte)time.Minute,
                        Second = (byte)time.Second
                    }
                }
            };
        }


        /// <summary>
        /// Создать ответ квитирующий успешную приемку по пакету.
        /// </summary>
        /// <param name="serialNumberList">Список квитирующих серийных номеров пакетов.</param>
        /// <returns>
        /// Пакет.
        /// </returns>
        public static Packet Ack(List<UInt16> serialNumberList)
        {
            // An empty or null list yields null, so the caller must check for null before sending.
            if (serialNumberList == null || serialNumberList.Count == 0) 
            {
                return null;
            }

            return new Packet
            {
                FrameDirection = FrameDirections.FromStation, 
                FrameType = FrameTypes.Supervision, 
                SupervisionFrameType = SupervisionFrameTypes.ACK, 

                ApplicationUnits = serialNumberList.ConvertAll(delegate(ushort x)
                {
                    return new ApplicationUnit
                    {
                        SerialNumber = x
                    };
                })
            };
        }


        /// <summary>
        /// Создать ответ квитирующий неудачную приемку по пакету.
        /// </summary>
        /// <param name="serialNumber">Серийный номер пакета.</param>
        /// <returns>
        /// Созданный пакет.
        /// </returns>
        public static Packet Nak(UInt16 serialNumber)
        {
            // A NAK refers to a single packet, unlike Ack, which takes a list.
            return new Packet
            {
                FrameDirection = FrameDirections.FromStation, 
                FrameType = FrameTypes.Supervision,
                SupervisionFrameType = SupervisionFrameTypes.NAK, 

                ApplicationUnits = new List<ApplicationUnit> 
                { 
                    new ApplicationUnit 
                    { 
                        SerialNumber = serialNumber
                    } 
                }
            };
        }
    }
}
