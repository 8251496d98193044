namespace QuadeDor.torbenia_run
{
    /// <summary>
    /// Команды объектам
    /// </summary>
    abstract class TorbeniaReact
    {
        internal const string DEVICE_SEARCH = "DEVICE_SEARCH";
        internal const string SERVICE_MODE = "SERVICE_MODE";

        // для бинарного выхода
        internal const string BIN_OUTPUT_CLOSE = "CLOSE";
        internal const string BIN_OUTPUT_OPEN = "OPEN";
        internal const string BIN_OUTPUT_ADAPTATION = "ADAPTATION";
        internal const string BIN_OUTPUT_FIRE_RUN = "FIRE_RUN";
        internal const string BIN_OUTPUT_FREE_DUMPER = "FREE_DUMPER";
        internal const string BIN_OUTPUT_SYNCH = "SYNCH";
        internal const string BIN_OUTPUT_CLEAR_ERROR = "CLEAR_ERROR";

        // для бинарного значения
        internal const string BIN_VALUE_SET = "SET";
        internal const string BIN_VALUE_RESET = "RESET";

        // для аналогового и дискретного значения
        internal const string AUTO_MODE = "AUTO";
        internal const string SET_VALUE = "SET_VALUE";

        // для программы
        internal const string PROGRAM_ENABLE = "ENABLE_PROG";
        internal const string PROGRAM_DISABLE = "DISABLE_PROG";
        /// <summary>
        /// READY through UNLOAD use the same strings as the events in TorbeniaEvent. Only enable
        /// and disable differ.
        /// </summary>
        internal const string PROGRAM_READY = "READY";
        internal const string PROGRAM_LOAD = "LOAD";
        internal const string PROGRAM_RUN = "RUN";
        internal const string PROGRAM_HALT = "HALT";
        internal const string PROGRAM_RESTART = "RESTART";
        internal const string PROGRAM_UNLOAD = "UNLOAD";

        internal const string PROGRESS_PARAMS = "PROGRESS_PARAMS";
    }
}
