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

        // Event names for panel events, by event code (the loop and sensor write "E{0:D3}" themselves).
        internal const string ACTION = "A{0:D3}";
        internal const string GENERAL = "G{0:D3}";
        internal const string EVENT = "E{0:D3}";

        // Action codes (Param1 of an action event).
        internal const ushort RESET_OUTPUTS = 1;
        internal const ushort SYSTEM_RESET = 2;

        // Area/zone alarm bit indexes (log2 of Param1); a zone event marks an action with bit 8.
        internal const byte ZONE_FIRE_ALARM = 0;
        internal const byte ZONE_FAULT = 1;
        internal const byte COINCIDENCE = 2;
        internal const byte ZONE_ISOLATED = 3;
        internal const byte CONDITIONED = 4;
        internal const byte ZONE_ENABLED = 5;
        internal const byte ZONE_TEST = 6;
        internal const byte AUTO_FIRE = 7;
        internal const byte PRE_WARNING = 9;
    }
}
