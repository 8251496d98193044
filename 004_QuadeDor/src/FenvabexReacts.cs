namespace QuadeDor
{
    /// <summary>
    /// Список реакций для магистраль
    /// </summary>
    internal static class FenvabexReacts
    {
        /// <summary>
        /// Реакция успешного выполнения тестового запроса на верхнем уровне
        /// </summary>
        internal const string CheckPassed = "CHECK_PASSED";
        /// <summary>
        /// Сбросить панель
        /// </summary>
        internal const string RESET = "RESET";
        /// <summary>
        /// Отключить звуковые сигналы панели
        /// </summary>
        internal const string SILENCE = "SILENCE";
        /// <summary>
        /// Подтвердить доступ оператора
        /// </summary>
        internal const string ACCESS = "ACCESS";
        /// <summary>
        /// Включить датчик
        /// </summary>
        internal const string SENSOR_ENABLE = "SENSOR_ENABLE";
        /// <summary>
        /// Отключить датчик
        /// </summary>
        internal const string SENSOR_DISABLE = "SENSOR_DISABLE";
        /// <summary>
        /// Включить оповещатель
        /// </summary>
        internal const string SND_ON = "SND_ON";
        /// <summary>
        /// Выключить оповещатель
        /// </summary>
        internal const string SND_OFF = "SND_OFF";
        /// <summary>
        /// Разрешить оповещатель
        /// </summary>
        internal const string SND_ENABLE = "SND_ENABLE";
        /// <summary>
        /// Запретить оповещатель
        /// </summary>
        internal const string SND_DISABLE = "SND_DISABLE";
        /// <summary>
        /// Включить задержку оповещателя
        /// </summary>
        internal const string SND_DELAY_ON = "SND_DELAY_ON";
        /// <summary>
        /// Выключить задержку оповещателя
        /// </summary>
        internal const string SND_DELAY_OFF = "SND_DELAY_OFF";
        /// <summary>
        /// Запустить пожарный зуммер
        /// </summary>
        internal const string FB_START = "FB_START";
        /// <summary>
        /// Остановить пожарный зуммер
        /// </summary>
        internal const string FB_STOP = "FB_STOP";
        /// <summary>
        /// Разрешить пожарный зуммер
        /// </summary>
        internal const string FB_ENABLE = "FB_ENABLE";
        /// <summary>
        /// Запретить пожарный зуммер
        /// </summary>
        internal const string FB_DISABLE = "FB_DISABLE";
        /// <summary>
        /// Включить задержку пожарного зуммера
        /// </summary>
        internal const string FB_DELAY_ON = "FB_DELAY_ON";
        /// <summary>
        /// Выключить задержку пожарного зуммера
        /// </summary>
        internal const string FB_DELAY_OFF = "FB_DELAY_OFF";
    }
}
