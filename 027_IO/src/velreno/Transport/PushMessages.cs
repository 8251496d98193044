using System;
using Newtonsoft.Json.Linq;
using velreno.Utils;

namespace velreno.Transport
{
    internal sealed partial class TransportPushApi
    {
        /// <summary>
        /// One "broadcastMessage" of the hub: plain text is a basic message; an envelope whose Values carry
        /// AccessDateTime is an access message, one whose Values carry UID a change message; anything else,
        /// or a body that does not read, is unexpected.
        /// </summary>
        private void processBroadcastMessage(object message)
        {
            try
            {
                JToken token = message as JToken ?? (message == null ? null : JToken.FromObject(message));
                if (token != null && token.Type == JTokenType.String)
                {
                    OnBasicMessage?.Invoke(token.Value<string>());
                    return;
                }
                JObject values = (token as JObject)?["Values"] as JObject;
                if (values == null)
                    OnUnexpectedMessage?.Invoke(message, "no Values");
                else if (values["AccessDateTime"] != null)
                    OnAccessMessage?.Invoke(token.ToObject<SymelorAccessMessage>());
                else if (values["UID"] != null)
                    OnChangesMessage?.Invoke(token.ToObject<SymelorChangesMessage>());
                else
                    OnUnexpectedMessage?.Invoke(message, "unknown Values");
            }
            catch (Exception ex)
            {
                OnUnexpectedMessage?.Invoke(message, ex.Message);
            }
        }
    }
}
