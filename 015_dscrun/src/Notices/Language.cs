/*
 * Maps the names of DescriptiveModes and SystemErrors values to localized texts from the resource
 * class, so protocol codes can be shown to users as readable messages.
 */
using System.Collections.Generic;
using System.Resources;
using dsc.run.Protocol.IT100;
using dsc.run.Properties;
namespace dsc.run.Notices
{
    public static class Language
    {
        /// <summary>
        /// Looks up a key such as DescriptiveModes.AWAY.ToString(). For an unknown key TryGetValue
        /// sets str to null, so the result is null, not an empty string.
        /// </summary>
        internal static string GetWord(string key)
        {
            string str = "";
            Dictionary.TryGetValue(key, out str);
            return str;
        }

        /// <summary>
        /// The resource strings are read once when the type initializes, so the culture in effect
        /// at that moment decides the texts for the rest of the run.
        /// </summary>
        static Dictionary<string, string> Dictionary = new Dictionary<string, string>()
        {
            { DescriptiveModes.AWAY.ToString(), Properties.Resources.AWAY},
            { DescriptiveModes.AWAY_NO_DELAY.ToString(), Properties.Resources.AWAY_NO_DELAY},
            { DescriptiveModes.STAY.ToString(), Properties.Resources.STAY},
            { DescriptiveModes.STAY_NO_DELAY.ToString(), Properties.Resources.STAY_NO_DELAY},
            { DescriptiveModes.NIGHT.ToString(), Properties.Resources.NIGHT},
            { SystemErrors.IT100IsAlreadyInTermostatMenu.ToString(), Properties.Resources.IT100IsAlreadyInTermostatMenu},
            { SystemErrors.IT100IsNotInThermostatMenu.ToString(), Properties.Resources.IT100IsNotInThermostatMenu},
            { SystemErrors.KeybusBusyInstallerMode.ToString(), Properties.Resources.KeybusBusyInstallerMode},
            { SystemErrors.KeypadDoesNotComeOutOfBlankMode.ToString(), Properties.Resources.KeypadDoesNotComeOutOfBlankMode},
            { SystemErrors.NoResponseFromThermostat.ToString(), Properties.Resources.NoResponseFromThermostat},
            { SystemErrors.NotValidParameter.ToString(), Properties.Resources.NotValidParameter},
            { SystemErrors.PartitionIsNotArmed.ToString(), Properties.Resources.PartitionIsNotArmed},
            { SystemErrors.PartitionIsNotReadyToArm.ToString(), Properties.Resources.PartitionIsNotReadyToArm},
            { SystemErrors.RequestedPartitionIsOutOfRange.ToString(), Properties.Resources.RequestedPartitionIsOutOfRange},
            { SystemErrors.UserCodeNotRequired.ToString(), Properties.Resources.UserCodeNotRequired},
            { SystemErrors.VirtualKeypadIsDisabled.ToString(), Properties.Resources.VirtualKeypadIsDisabled},
        };
    }
}
