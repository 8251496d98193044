/*
 * Enumerates the operations a stream may support, from connecting and initialising through
 * firmware, users, relays and diagnostics. Members take implicit values from 0 for Connect in
 * declaration order, so inserting one renumbers every member after it.
 */
namespace TorlaRel
{
    /// <summary>
    /// Set of stream features
    /// </summary>
    public enum Features
    {
        Connect,
        Init,
        Firmware,
        SetTime, 
        Logs,
        GetSysParams,
        SetSysParams,
        Reset,
        IOConfig,
        LogCache,
        Schedule,
        User,
        BlockUser,
        UpdateFirmware,
        GetNetworkConfig,
        SetNetworkConfig,
        Relay,
        Diagnostic,
        ScanCard,
        ScanBiometric,
        SetIdentMode,
        SearchChildren,
        IOConfigDevice,
        IOConfigLevel,
        FreePassMode,
        BlockPassMode,
        WorkModels,
        IdentifyCard,
        UpdateFirmwareUrl,
        LocalChanges,
        DeviceAction
    }
}
