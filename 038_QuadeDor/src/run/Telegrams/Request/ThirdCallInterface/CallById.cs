/*
 * The call-by-id telegram (command "14"). It takes a user id and a terminal id and sends them
 * terminal first.
 */
using System;
using QuadeDor.run.Telegrams.Abstract;

namespace QuadeDor.run.Telegrams.Request.ThirdCallInterface
{
    internal class CallById: RequestTelegram<String[]>
    {
        private const String COMMAND = "14";
        private String _idTerminal;
        private String _idUser;

        private String _callFormat = "{0}{1}|{2}|";

        public CallById() : base( COMMAND ){}

        /// <summary>
        /// Expects data[0] to be the user id and data[1] the terminal id.
        /// </summary>
        internal override void BuildData( String[] data )
        {
            _idUser = data[0];
            _idTerminal = data[1];
        }

        internal override void BuildFullMessage()
        {
            // Example: message id 3, user "U1" and terminal "T9" give "00314T9|U1|".
            FullMessage = String.Format( _callFormat, IdAndCommand, _idTerminal, _idUser );
        }
    }
}
