/*
 * Drives one DialogWrapper per handler: INIT creates it once and sets its decoded connection
 * string, ACTIVATE shows it, DEACTIVATE or DISABLE_OBJ hides it, and Release closes it. SendEvent
 * logs each outgoing message before sending it.
 */
using DbImport2.DbImport2Run.Properties;
using ITV.Misc;
using SharpHandlers;
using System.Text;

namespace DbImport2.DbImport2Run
{
    internal class Handler : IntellectMessageHandler
    {
        /// <summary>
        /// Форма для ввода параметров.
        /// </summary>
        private DialogWrapper _dialog;

        public Handler(string intellectId) : base(intellectId) { }

        public override void OnMessage(ref Msg msg)
        {

            switch (msg.Action)
            {
                case "INIT":
                {
                    if (_dialog == null)
                        _dialog = new DialogWrapper(this);
                    
                    // The Base64 bytes are turned into text with the default ANSI code page; a
                    // repeated INIT replaces the string on the existing dialog.
                    _dialog.ConnString = Encoding.Default.GetString(System.Convert.FromBase64String(msg.GetParam(DbImport2Params.CONN_STRING)));
                    return;
                }
                case DbImport2Reacts.ACTIVATE:
                    // Needs a prior INIT, because _dialog is only created there.
                    _dialog.Show();
                    break;
                case DbImport2Reacts.DEACTIVATE:
                case "DISABLE_OBJ":
                    _dialog.Hide();
                    break;
                default:
                    break;
            }
        }

        public override void Release()
        {
            _dialog?.Close();
        }

        public void SendEvent(Msg msg)
        {
            Program.Log.InfoFormat("SendEvent: {0}", msg);
            SendMsg(ref msg);
        }
    }
}
