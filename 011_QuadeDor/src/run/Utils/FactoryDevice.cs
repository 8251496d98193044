/*
 * Converts channel and unit settings between the device SDK and the server's parameter maps.
 * ReadConfigAPU and ReadConfigChannel read from a unit into maps keyed by server parameter names,
 * which callers put into create and update object messages. GetConfigurationChannel goes the other
 * way, turning a Channel's server parameters into a map keyed by SDK setting names for
 * Channel.SetSettings. On/off settings become 1 or 0 on the way in and "Enabled" or "Disabled" on
 * the way out.
 */
#region

using System.Collections.Generic;
using System.Linq;
using FSI.DeviceSDK.FiberDefenderDevice;
using QuadeDor.run.Devices;

#endregion

namespace QuadeDor.run.Utils
{
    /// <summary>
    /// Stateless helpers; every call builds a new map and keeps nothing between calls.
    /// </summary>
    internal static class FactoryDevice
    {
        /// <summary>
        /// Чтение конфигурации для устройства
        /// </summary>
        /// <param name="device">Устройство считывания конфигурации</param>
        internal static Dictionary<string, object> ReadConfigAPU(IFiberDefenderAPUDevice device)
        {
            Dictionary<string, object> mapConfigDevice = new Dictionary<string, object>();

            // The first channel's settings are used only to test for null; First throws if the
            // unit has no child devices.
            IChannelDevice channelDevice = (IChannelDevice)device.ChildDevices.First();
            Dictionary<string, Dictionary<string, string>> config = channelDevice.GetAllSettings();
            // When the settings come back null, an empty map is returned.
            if (config != null)
            {
                mapConfigDevice.Add("device_name", device.Name);
                // Values go in as the SDK returns them, with no conversion to text.
                mapConfigDevice.Add("address", device.IPAddress);
                mapConfigDevice.Add("port", device.ListeningPort);
            }

            return mapConfigDevice;
        }

        /// <summary>
        /// Чтение конфигурации для канала
        /// </summary>
        /// <param name="channelDevice">Канал</param>
        /// <param name="name">Имя</param>
        internal static Dictionary<string, object> ReadConfigChannel(IChannelDevice channelDevice, string name)
        {
            Dictionary<string, object> mapConfigChannel = new Dictionary<string, object>();

            // Settings come as a map from setting name to a map of its attributes, such as
            // CurrentValue or Enabled; a missing name or attribute makes the indexer throw.
            Dictionary<string, Dictionary<string, string>> config = channelDevice.GetAllSettings();
            if (config != null)
            {
                // The name is passed in rather than read from the unit, since callers strip the
                // unit-name prefix first.
                mapConfigChannel.Add("channel_name", name);
                // Gain and the other numeric settings are passed on as their CurrentValue text,
                // unconverted.
                mapConfigChannel.Add("gain", config["Gain"]["CurrentValue"]);
                // A flag is 1 when its Enabled text contains "true" (bool's text, lower-cased), so
                // "true" gives 1 and "false" gives 0.
                mapConfigChannel.Add("wind_rejection",
                    config["Wind Processing"]["Enabled"].Contains(true.ToString().ToLower()) ? 1 : 0);
                mapConfigChannel.Add("wind_rejection_value", config["Wind Reject Factor"]["CurrentValue"]);
                mapConfigChannel.Add("sensitivity_factor", config["Sensitivity"]["CurrentValue"]);
                mapConfigChannel.Add("xml_report_interval", config["XML report interval"]["CurrentValue"]);
                mapConfigChannel.Add("comb_reject_filter", config["Comb Reject Filter"]["CurrentValue"]);
                // These two are read through GetSetting: only "N" maps to Buried or Disabled, and
                // any other value gives Fence or Enabled.
                mapConfigChannel.Add("sensor_location",
                    channelDevice.GetSetting("Sensor on Fence") == "N" ? "Buried" : "Fence");
                mapConfigChannel.Add("user_relay_mode",
                    channelDevice.GetSetting("Enable User Controlled Relay Mode") == "N" ? "Disabled" : "Enabled");
                mapConfigChannel.Add("enable",
                    config["Processor 1"]["Enabled"].Contains(true.ToString().ToLower()) ? 1 : 0);
                // Processor 1 and Processor 2 settings are read under the same parameter names,
                // the second set with a _second suffix.
                mapConfigChannel.Add("level_signal", config["Proc 1 Level of Signal"]["CurrentValue"]);
                mapConfigChannel.Add("lowest_frequancy", config["Proc 1 Low Freq Limit"]["CurrentValue"]);
                mapConfigChannel.Add("highest_frequancy", config["Proc 1 High Freq Limit"]["CurrentValue"]);
                mapConfigChannel.Add("duration_signal", config["Proc 1 Duration of Signal"]["CurrentValue"]);
                mapConfigChannel.Add("low_level_tolerance", config["Proc 1 Low Level Tolerance"]["CurrentValue"]);
                mapConfigChannel.Add("event_count", config["Proc 1 Event Count"]["CurrentValue"]);
                mapConfigChannel.Add("event_window", config["Proc 1 Event Window"]["CurrentValue"]);
                mapConfigChannel.Add("event_mask_time", config["Proc 1 Event Mask"]["CurrentValue"]);
                mapConfigChannel.Add("enable_second",
                    config["Processor 2"]["Enabled"].Contains(true.ToString().ToLower()) ? 1 : 0);
                mapConfigChannel.Add("level_signal_second", config["Proc 2 Level of Signal"]["CurrentValue"]);
                mapConfigChannel.Add("lowest_frequancy_second", config["Proc 2 Low Freq Limit"]["CurrentValue"]);
                mapConfigChannel.Add("highest_frequancy_second", config["Proc 2 High Freq Limit"]["CurrentValue"]);
                mapConfigChannel.Add("duration_signal_second", config["Proc 2 Duration of Signal"]["CurrentValue"]);
                mapConfigChannel.Add("low_level_tolerance_second", config["Proc 2 Low Level Tolerance"]["CurrentValue"]);
                mapConfigChannel.Add("event_count_second", config["Proc 2 Event Count"]["CurrentValue"]);
                mapConfigChannel.Add("event_window_second", config["Proc 2 Event Window"]["CurrentValue"]);
                mapConfigChannel.Add("event_mask_time_second", config["Proc 2 Event Mask"]["CurrentValue"]);
            }
            return mapConfigChannel;
        }

        /// <summary>
        /// Получает конфигурацию для параметров конфигурации канала
        /// </summary>
        /// <param name="channel">Канал</param>
        internal static Dictionary<string, string> GetConfigurationChannel(Channel channel)
        {
            // Keys are SDK setting names; Channel.SetSettings passes each pair to SetSetting, so
            // they must match the names read in ReadConfigChannel.
            Dictionary<string, string> config = new Dictionary<string, string>();

            // Plain values are passed as the stored parameter text; only the three on/off flags
            // are converted.
            config.Add("Gain", channel.ItvParams.GetParam("gain"));
            config.Add("Wind Reject Factor", channel.ItvParams.GetParam("wind_rejection_value"));
            // A stored 1 gives "Enabled"; 0 or any other number gives "Disabled".
            config.Add("Wind Processing", IntParamToFS(channel.ItvParams.GetParamAsInt32("wind_rejection"), 1));
            config.Add("Sensitivity", channel.ItvParams.GetParam("sensitivity_factor"));
            config.Add("XML report interval", channel.ItvParams.GetParam("xml_report_interval"));
            config.Add("Processor 1", IntParamToFS(channel.ItvParams.GetParamAsInt32("enable"), 1));
            config.Add("Proc 1 Level of Signal", channel.ItvParams.GetParam("level_signal"));
            config.Add("Proc 1 Low Freq Limit", channel.ItvParams.GetParam("lowest_frequancy"));
            config.Add("Proc 1 High Freq Limit", channel.ItvParams.GetParam("highest_frequancy"));
            config.Add("Proc 1 Duration of Signal", channel.ItvParams.GetParam("duration_signal"));
            config.Add("Proc 1 Low Level Tolerance", channel.ItvParams.GetParam("low_level_tolerance"));
            config.Add("Proc 1 Event Count", channel.ItvParams.GetParam("event_count"));
            config.Add("Proc 1 Event Window", channel.ItvParams.GetParam("event_window"));
            config.Add("Proc 1 Event Mask", channel.ItvParams.GetParam("event_mask_time"));
            config.Add("Processor 2", IntParamToFS(channel.ItvParams.GetParamAsInt32("enable_second"), 1));
            config.Add("Proc 2 Level of Signal", channel.ItvParams.GetParam("level_signal_second"));
            config.Add("Proc 2 Low Freq Limit", channel.ItvParams.GetParam("lowest_frequancy_second"));
            config.Add("Proc 2 High Freq Limit", channel.ItvParams.GetParam("highest_frequancy_second"));
            config.Add("Proc 2 Duration of Signal", channel.ItvParams.GetParam("duration_signal_second"));
            config.Add("Proc 2 Low Level Tolerance", channel.ItvParams.GetParam("low_level_tolerance_second"));
            config.Add("Proc 2 Event Count", channel.ItvParams.GetParam("event_count_second"));
            config.Add("Proc 2 Event Window", channel.ItvParams.GetParam("event_window_second"));
            config.Add("Proc 2 Event Mask", channel.ItvParams.GetParam("event_mask_time_second"));

            // Dictionary.Add throws on a repeated key, so each setting name may appear only once
            // in this list.
            return config;
        }

        /// <summary>
        /// Переводит целочисленное значение в текстовое
        /// </summary>
        /// <param name="param">Целочисленное значение</param>
        /// <param name="trueCondition">Значение соответствующее true</param>
        /// <returns></returns>
        private static string IntParamToFS(int param, int trueCondition)
        {
            // Only an exact match with trueCondition counts as on: with trueCondition 1, param 1
            // gives "Enabled" and 0 or 2 give "Disabled".
            return param == trueCondition ? "Enabled" : "Disabled";
        }
    }
}
