/*
 * Writes configuration entries to the device one at a time, so a failing key produces its own
 * error message while the remaining keys are still written. A completion message is sent
 * afterwards in every case, even if every write failed, and Send always returns null.
 */
using System;
using System.Collections.Generic;
using ITV.Misc;
using QuadeDor.MorphoLite_run.Properties;
using QuadeDor.Interfaces;
using SharpUtils;
using Client = MA5G_generic_commands.Client;

namespace QuadeDor
{
    internal class CmSetConfig : ICommands
    {
        private ISendMsg _msgSender;
        private Client _client;
        private Dictionary<string, Variant> _config;

        internal CmSetConfig(Client client, Dictionary<string, Variant> config, ISendMsg msgSender)
        {
            _client = client;
            _config = config;      
            _msgSender = msgSender;
        }

        public Msg Send()
        {            
            foreach (var conf in _config)
            {
               try
               {                   
                    // Each call carries a single-entry dictionary holding just this key.
                    _client.config_set_params(new Dictionary<string, Variant>() { { conf.Key, conf.Value } });
               }
               catch (Exception)
                {                   
                    _msgSender.SendMessage("SYSTEM_MESSAGE", string.Format(Resources.CfgSetError, conf.Key));
                }
            }
            _msgSender.SendMessage("SYSTEM_MESSAGE", Resources.CfgSetCmplt);
            return null;
        }

    }
}
