namespace QuadeDor
{
    /// <summary>
    /// Параметры всех объектов ИТПМ и ИТМ-П-СИ
    /// </summary>
    internal abstract class IntrepidParams
    {
        #region general

        /// <summary>
        /// Keys are message parameter names. Names starting with an underscore are device settings,
        /// and the rest are sent with alarm points.
        /// </summary>
        internal const string INITIAL_STATE = "initial_state";

        #endregion

        #region device info

        /// <summary>
        /// Адрес устройства.
        /// </summary>
        internal const string ADDRESS = "_address";

        /// <summary>
        /// Тип устройства.
        /// </summary>
        internal const string ADDRESS_TYPE = "_device_type";

        /// <summary>
        /// Идентификатор устройства.
        /// </summary>
        internal const string DEVICE_ID = "_device_id";

        /// <summary>
        /// Физический адрес устройства.
        /// </summary>
        internal const string PHYSICAL_ADDRESS = "_physical_address";

        /// <summary>
        /// Имя устройства.
        /// </summary>
        internal const string DEVICE_NAME = "_device_name";

        /// <summary>
        /// Статус устройства по информации полученной от других библиотек, пока не используется.
        /// </summary>
        internal const string STATUS = "_status";

        /// <summary>
        /// Начало диапазона поиска устройства в АСПИ.
        /// </summary>
        internal const string FIND_BEGIN = "_find_begin";

        /// <summary>
        /// Конец дипазона поиска устройства в АСПИ
        /// </summary>
        internal const string FIND_END = "_find_end";

        /// <summary>
        /// Начало сегмента, если массив индексов сегментов начинается с нуля
        /// </summary>
        internal const string SEGMENT_START = "_start";

        /// <summary>
        /// Конец сегмента, если массив индексов сегментов начинается с нуля
        /// </summary>
        internal const string SEGMENT_END = "_end";

        /// <summary>
        /// Количество циклов опроса, после которого необходимо оповестить ядро об отсутствии связи с устройством.
        /// </summary>
        internal const string TIMEOUT = "_timeout";

        /// <summary>
        /// No comment describes this key.
        /// </summary>
        internal const string STATE = "_state";

        /// <summary>
        /// Идентификатор прожектора АСПИ. Тот прожектор, что передает сигналы тревоги от сегмента.
        /// </summary>
        internal const string AIM_ID = "_aim_id";

        /// <summary>
        /// Внутренняя ошибка устройства.
        /// </summary>
        internal const string ERROR = "error";

        /// <summary>
        /// Порт устройства
        /// </summary>
        internal const string MASTER_PORT = "_port";

        /// <summary>
        /// Резервный порт устройства
        /// </summary>
        internal const string BACKUP_PORT = "_backup_port";

        /// <summary>
        /// Номер сегмента
        /// </summary>
        internal const string NUMBER = "_number";

        #endregion

        /// <summary>
        /// The keys from here on are set on the SET_ALARM_POINT messages sent to the map.
        /// </summary>
        internal const string CELL_NUMBER = "cell_number";
        internal const string LINE = "_line";
        internal const string CELL_FMT_STRING = "cell_{0}";
        internal const string POINT_DIST = "point_dist";
        internal const string COLOR = "color";
        internal const string ALL_PARAMS_TO_MAP = "all_params_to_map";
        internal const string PROGRESS = "progress";
        internal const string SIDE = "side";
        internal const string DISTANCE = "distance";
        internal const string ALARM = "alarm";
        internal const string LONG_ALARM = "long_alarm";
        internal const string WAS_ALARM = "was_alarm";

        /// <summary>
        /// These two are static fields rather than constants, so they can be reassigned.
        /// </summary>
        internal static string RelayNumber = "_relay_number";
        internal static string RelayStatus = "_relay_status";
    }
}
