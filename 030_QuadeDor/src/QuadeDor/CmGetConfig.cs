/*
 * Reads a fixed set of device configuration parameters and publishes them as an update-object
 * message for the given source. Each pair maps a device parameter key to the name it gets in the
 * published configuration. The keys are requested in list order, and the returned values are
 * paired back by position. A completion system message follows when logging is enabled. Any
 * exception sends an error system message and returns a message with Action DISCONNECTED, while
 * success returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using QuadeDor.Interfaces;
using SharpUtils;
using Client = MA5G_generic_commands.Client;
using TreeBase = SharpUtils.TreeBase;

namespace QuadeDor
{
    internal class CmGetConfig : ICommands
    {
        private Client _client;
        private string _sourceType;
        private string _sourceId;
        private bool _logging;

        internal CmGetConfig(Client client, string sourceType, string sourceId, bool logging = true)
        {
            _client = client;
            _sourceType = sourceType;
            _sourceId = sourceId;             
            _logging = logging;
        }

        public Msg Send()
        {        
            // The order of this list matters, because the values come back as a list and are
            // matched to names by position, not by key.
            var tupleList = new List<Tuple<string, string>>()
            {
                new Tuple<string, string>("tamper.state", "enable_tamper"),
                new Tuple<string, string>("tamper.action_erase_security_data", "erase_security_data"),
                new Tuple<string, string>("tamper.action_erase_biometrics", "erase_biometric_data"),
                new Tuple<string, string>("tamper.action_auth_iden", "disable_biometric"),
                new Tuple<string, string>("tamper.action_play_mmi", "play_mmi"),
                new Tuple<string, string>("tamper.alarm_interval", "alarm_interval"),
                new Tuple<string, string>("gpio.func_mode", "enable_general_purpose"),
                new Tuple<string, string>("gpio.gpi_table_gpi_0", "gpi0"),
                new Tuple<string, string>("gpio.gpi_table_gpi_1", "gpi1"),
                new Tuple<string, string>("gpio.gpi_duration", "min_duration"),
                new Tuple<string, string>("gpio.gpi_active_level", "trigger_on"),
                new Tuple<string, string>("gpio.gpo_0_duration", "gpo0"),
                new Tuple<string, string>("gpio.gpo_1_duration", "gpo1"),
                new Tuple<string, string>("gpio.gpo0_default_state", "default_state_gpo0"),
                new Tuple<string, string>("gpio.gpo1_default_state", "default_state_gpo1"),
                new Tuple<string, string>("gpio.sdac_door_unlock_dur", "door_unlock_duration"),
                new Tuple<string, string>("gpio.sdac_max_door_held_open_dur", "door_held_open_duration"),
                new Tuple<string, string>("gpio.sdac_rte_mode", "request_to_exit_mode"),
                new Tuple<string, string>("gpio.sdac_push_btn_mode", "type_door"),
                new Tuple<string, string>("gpio.sdac_rte_egress_timeout", "egress_timeout"),
                new Tuple<string, string>("gpio.tom_duration", "time_override_mode_timeout"),
                new Tuple<string, string>("gpio.tom_mode", "enable_time_override_mode"),
                new Tuple<string, string>("ucc.check_expiry_date", "check_expiry_date"),
                new Tuple<string, string>("ucc.enable_timed_anti_passback", "enable_timed_anti_passback"),
                new Tuple<string, string>("auth_param.timed_anti_passback_same_user_timeout", "timed_anti_passback_timeout"),
            };
         
             try
            {
                List<Variant> values = _client.config_get_params(tupleList.Select(x => x.Item1).ToList());                             
                // Zip stops at the shorter sequence, so if fewer values come back, the trailing
                // names are missing from config. Every value is read as its Int32 field, and
                // ToDictionary would throw on a repeated name, which the current list does not
                // contain.
                var config = tupleList.Select(x=>x.Item2).Zip(values, (k, v) => new { k, v }).ToDictionary(x => x.k, x => (object)x.v.Int32_value);
                // A device value of 2 becomes 1 and any other value becomes 0, so a reported 2
                // publishes 1 and a reported 1 publishes 0. If fewer than seven values came back,
                // this key is absent and the lookup throws into the catch.
                config["enable_general_purpose"] = (int) config["enable_general_purpose"] == 2 ? 1 : 0;

                Msg mesCfgSend = CoreMessageHelper.GetUpdateObjectMessage(_sourceType, _sourceId, config);

                TreeBase.SendMessage(mesCfgSend);
                // The logging flag only controls the completion notice; the configuration update
                // is sent regardless.
                if (_logging)
                {
                    Msg mess = new Msg(_sourceType, _sourceId, CoreMessageType.SYSTEM_MESSAGE.ToString());
                    mess.SetParam("param0", MorphoLite_run.Properties.Resources.CfgGetCmplt);
                    TreeBase.SendMessage(mess);
                }
            }
            catch (System.Exception)
            {
                Msg msgError = new Msg(_sourceType, _sourceId, CoreMessageType.SYSTEM_MESSAGE.ToString());
                msgError.SetParam("param0", MorphoLite_run.Properties.Resources.CfgGetError);
                TreeBase.SendMessage(msgError);
                var errorMess = new Msg("");
                errorMess.Action = "DISCONNECTED";
                return errorMess;
            }     
            return null;
        }
    }
}
