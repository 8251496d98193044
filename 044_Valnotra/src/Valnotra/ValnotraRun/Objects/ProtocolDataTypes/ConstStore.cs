/*
 * Protocol enums for module states and a recognition mode.
 */
namespace Valnotra.ValnotraRun.Objects.ProtocolDataTypes
{
    internal enum IomState_t
    { IOMS_OFFLINE, IOMS_UNKNOWN, IOMS_UNKNOWN_HW, IOMS_AUTHERROR, IOMS_CONFIG_SEND, IOMS_AVAIL,
    IOMS_CONFIG_PREPARE, IOMS_RESOURCES_DESCR, IOMS_FWSEND, IOMS_ERROR }

    /// <summary>
    /// Numbering starts at 16, so IDENTIFIER is 17 and IDENTIFIER_PIN is 18.
    /// </summary>
    internal enum Recognition { NONE = 16, IDENTIFIER, IDENTIFIER_PIN }
}
