/*
 * System error numbers. The values are sparse (17, 21, 23–24, 26, 28–33), so an unlisted number
 * casts to an unnamed value.
 */
namespace dsc.run.Protocol.IT100
{
    internal enum SystemErrors
    {
        KeybusBusyInstallerMode = 17,
        RequestedPartitionIsOutOfRange = 21,
        PartitionIsNotArmed = 23,
        PartitionIsNotReadyToArm = 24,
        UserCodeNotRequired = 26,
        VirtualKeypadIsDisabled = 28,
        NotValidParameter = 29,
        KeypadDoesNotComeOutOfBlankMode = 30,
        IT100IsAlreadyInTermostatMenu = 31,
        IT100IsNotInThermostatMenu = 32,
        NoResponseFromThermostat = 33
    }
}
