namespace QuadeDor
{
    /// <summary>
    /// Событие
    /// </summary>
    internal static class FenvabexEvents
    {
        /// <summary>
        /// Системное сообщение на верхний уровень
        /// </summary>
        internal const string SystemMessage = "SYSTEM_MESSAGE";
        /// <summary>
        /// Тестовое событие на верхний уровень
        /// </summary>
        internal const string CheckInit = "CHECK_INIT";
        /// <summary>
        /// Событие линия связи восстановлена
        /// </summary>
        internal const string LinkOk = "LINK_OK";
        /// <summary>
        /// Событие линия связи отсутствует
        /// </summary>
        internal const string LinkLost = "LINK_LOST";
    }
}
