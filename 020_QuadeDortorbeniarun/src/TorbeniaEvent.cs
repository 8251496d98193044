/*
 * Names of events sent to the core as message strings, grouped by object kind; the class is
 * abstract and only holds constants. Several values are shorter than their names, so code or
 * configuration that matches the text must use the value.
 */
namespace QuadeDor.torbenia_run
{
    abstract class TorbeniaEvent
    {
        internal const string DEVICE_SEARCH_START = "DEVICE_SEARCH_START";
        internal const string DEVICE_SEARCH_FINISH = "DEVICE_SEARCH_FINISH";
        /// <summary>
        /// Sent by TorbeniaDeviceSearcher.Start when it has no BacnetClient.
        /// </summary>
        internal const string DEVICE_SEARCH_ERROR = "DEVICE_SEARCH_ERROR";
        internal const string DEVICE_FOUND = "DEVICE_FOUND";
        internal const string DEVICE_BUILD_FAIL = "DEVICE_BUILD_FAIL";
        /// <summary>
        /// The values of BACNET_START_SUCCESS and INVALID_SETTINGS are shortened to
        /// BACNET_START_SUCC and INVALID_SET.
        /// </summary>
        internal const string BACNET_START_SUCCESS = "BACNET_START_SUCC";
        internal const string BACNET_START_FAIL = "BACNET_START_FAIL";
        internal const string NOT_INIT_BACNET = "NOT_INIT_BACNET";
        internal const string INVALID_SETTINGS = "INVALID_SET";

        /// <summary>
        /// Shortened values: DEV_SERV_SUCC and DEV_SERV_FAIL.
        /// </summary>
        internal const string DEV_SERVICE_MODE_SUCCESS = "DEV_SERV_SUCC";
        internal const string DEV_SERVICE_MODE_FAIL = "DEV_SERV_FAIL";
        internal const string DEV_ONLINE = "DEV_ONLINE";
        internal const string DEV_OFFLINE = "DEV_OFFLINE";

        internal const string BIN_IN_INACTIVE = "BIN_IN_INACTIVE";
        internal const string BIN_IN_ACTIVE = "BIN_IN_ACTIVE";
        internal const string BIN_IN_ALARM = "BIN_IN_ALARM";
        internal const string BIN_IN_FAULT = "BIN_IN_FAULT";

        internal const string BIN_OUT_CLOSE = "BIN_OUT_CLOSE";
        internal const string BIN_OUT_OPEN = "BIN_OUT_OPEN";
        internal const string BIN_OUT_ERROR = "BIN_OUT_ERROR";
        internal const string BIN_OUT_NORM = "BIN_OUT_NORM";
        internal const string BIN_OUT_CLEAR = "BIN_OUT_CLEAR";
        internal const string BIN_OUT_COMMUNIC = "BIN_OUT_COMMUNIC";
        internal const string BIN_OUT_TRIPPED = "BIN_OUT_TRIPPED";
        internal const string BIN_OUT_ADAPTATION = "BIN_OUT_ADAPTATION";
        internal const string BIN_OUT_FIRE_RUN = "BIN_OUT_FIRE_RUN";
        internal const string BIN_OUT_FREE_DUMPER = "BIN_OUT_FREE_DUMPER";
        /// <summary>
        /// The value is BIN_OUT_SYNCH, while the matching command in TorbeniaReact is SYNCH.
        /// </summary>
        internal const string BIN_OUT_SYNCHRONISATION = "BIN_OUT_SYNCH";

        /// <summary>
        /// PROGRAM_ENABLE is "ENABLE_PR" here, while the command in TorbeniaReact is "ENABLE_PROG".
        /// The event and the command strings differ.
        /// </summary>
        internal const string PROGRAM_ENABLE = "ENABLE_PR";
        /// <summary>
        /// DISABLE_PR, like ENABLE_PR above, equals the TorbeniaState value of the same name, so
        /// one string serves both as event and as state.
        /// </summary>
        internal const string PROGRAM_DISABLE = "DISABLE_PR";
        internal const string PROGRAM_READY = "READY";
        internal const string PROGRAM_LOAD = "LOAD";
        internal const string PROGRAM_RUN = "RUN";
        internal const string PROGRAM_HALT = "HALT";
        internal const string PROGRAM_RESTART = "RESTART";
        internal const string PROGRAM_UNLOAD = "UNLOAD";

        internal const string NORMAL_EVENT = "NORMAL_EVENT";
        internal const string CUSTOM_EVENT = "CUSTOM_EVENT";

        internal const string OUT_OF_RANGE_VALUE = "OUT_OF_RANGE_VALUE";

        /// <summary>
        /// The matching TorbeniaReact command is AUTO.
        /// </summary>
        internal const string AUTO_MODE = "AUTO_MODE";

        /// <summary>
        /// The event names keep the BIN_VALUE_ prefix, while the TorbeniaReact commands are plain
        /// SET and RESET.
        /// </summary>
        internal const string BIN_VALUE_SET = "BIN_VALUE_SET";
        internal const string BIN_VALUE_RESET = "BIN_VALUE_RESET";

        internal const string NEW_VALUE_SET = "NEW_VALUE_SET";
        
        /// <summary>
        /// Same text as TorbeniaState.OUT_OF_SERVICE, but TorbeniaParam.OUT_OF_SERVICE is
        /// out_of_serv.
        /// </summary>
        internal const string OUT_OF_SERVICE = "OUT_OF_SERVICE";

    }
}
