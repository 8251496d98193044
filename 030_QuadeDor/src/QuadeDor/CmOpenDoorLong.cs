/*
 * Switches the device's time override mode on or off by writing gpio.tom_mode as 1 or 0. It
 * returns null on success, or a message with Action DISCONNECTED if the write throws.
 */
using System.Collections.Generic;
using ITV.Misc;
using QuadeDor.Interfaces;
using Client = MA5G_generic_commands.Client;

namespace QuadeDor
{
    internal class CmOpenDoorLong : ICommands
    {
        private Client _client;
        private bool _enable;

        internal CmOpenDoorLong(Client client, bool enable)
        {
            _client = client;
            _enable = enable;
        }   
     
        public Msg Send()
        {
            try
            {
                var config = new Dictionary<string, Variant>();
                if (_enable)
                {
                    // CmGetConfig reads this same key back and publishes it as
                    // enable_time_override_mode.
                    config.Add("gpio.tom_mode", new Variant() { Int32_value = 1 });
                }
                else
                {
                    config.Add("gpio.tom_mode", new Variant() {Int32_value = 0});
                }
                _client.config_set_params(config);
            }
            catch (System.Exception)
            {
                var errorMess = new Msg("");
                errorMess.Action = "DISCONNECTED";
                return errorMess;
            }
            return null;
            }
        }
}
