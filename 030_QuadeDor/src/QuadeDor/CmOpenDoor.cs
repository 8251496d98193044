/*
 * Pulses the door relay for the given timeout and reports the outcome as a system message. Success
 * sends a completion message and returns null. If the relay call throws, an error message is sent
 * and a message with Action DISCONNECTED is returned.
 */
using ITV.Misc;
using QuadeDor.Interfaces;
using Client = MA5G_generic_commands.Client;

namespace QuadeDor
{
    internal class CmOpenDoor : ICommands
    {
        private Client _client;
        private ISendMsg _msgSender;
        private int _timeout;

        internal CmOpenDoor(Client client, int timeout, ISendMsg send)
        {
          _client = client;
          _timeout = timeout;
          _msgSender = send;
        }

        public Msg Send()
        {
            try
            {
                // The timeout is passed to the device unchanged, with no range check or unit
                // conversion here.
                _client.trigger_relay(_timeout);
                _msgSender.SendMessage("SYSTEM_MESSAGE", MorphoLite_run.Properties.Resources.DoorOpenCmpl);
            }
            catch (System.Exception)
            {
                _msgSender.SendMessage("SYSTEM_MESSAGE", MorphoLite_run.Properties.Resources.DoorOpenError);             
                var errorMess = new Msg("");
                errorMess.Action = "DISCONNECTED";
                return errorMess;
            }
            return null;
        }
    }
}
