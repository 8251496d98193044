namespace QuadeDor
{
    /// <summary>
    /// Список идентификаторов устройств библиотеки
    /// </summary>
    internal static class FenvabexDevices
    {
        /// <summary>
        /// Устройство верхнего уровня (драйвер)
        /// </summary>
        internal const string Root = "FENVABEX";
        /// <summary>
        /// Шлейфовое устройство
        /// </summary>
        internal const string Loop = "FENVABEX_LOOP";
        /// <summary>
        /// Датчик
        /// </summary>
        internal const string Sensor = "FENVABEX_SENSOR";
        /// <summary>
        /// Область
        /// </summary>
        internal const string Area = "FENVABEX_AREA";
        /// <summary>
        /// Зона
        /// </summary>
        internal const string Zone = "FENVABEX_ZONE";
        /// <summary>
        /// Вход
        /// </summary>
        internal const string Input = "FENVABEX_INPUT";
        /// <summary>
        /// Выход
        /// </summary>
        internal const string Output = "FENVABEX_OUTPUT";
    }
}
