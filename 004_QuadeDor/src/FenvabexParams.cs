namespace QuadeDor
{
    /// <summary>
    /// Параметры конфигурационного файла
    /// </summary>
    internal static class FenvabexParams
    {
        /// <summary>
        /// Формата строкового представления системной даты в конфигурационном файле
        /// </summary>
        internal const string DateStrFormat = "dd-MM-yyyy";
        /// <summary>
        /// Формата строкового представления системного времени в конфигурационном файле
        /// </summary>
        internal const string TimeStrFormat = "HH:mm:ss";
        /// <summary>
        /// Формат строкового представления года
        /// </summary>
        internal const string YearStrFormat = "yy";

        /// <summary>
        /// Иденитификатор параметра сопоставляемого с начальным состоянием для всех устройствах
        /// </summary>
        internal const string InitialState = "initial_state";

        /// <summary>
        /// Иденитификатор параметра сопоставляемого с номером СОМ-порта
        /// </summary>
        internal const string Port = "port";
        /// <summary>
        /// Иденитификатор параметра сопоставляемого со скоростью обмена
        /// </summary>
        internal const string Baud = "baud";
        /// <summary>
        /// Иденитификатор параметра сопоставляемого с количеством попыток переподключения при пропаже связи
        /// </summary>
        internal const string CountReconnect = "count_reconnect";

        /// <summary>
        /// Иденитификатор параметра, сопоставляемый с порядковым номером устройства на шлейфе
        /// </summary>
        internal const string Number = "number";
    }
}
