/*
 * The call-by-profile telegram (command "12"). It takes user, terminal and profile name, and sends
 * them as terminal|profile|user.
 */
using System;
using QuadeDor.run.Telegrams.Abstract;

namespace QuadeDor.run.Telegrams.Request.ThirdCallInterface
{
    internal class CallByProfile : RequestTelegram<String[]>
    {
        private const String _callFormat = "{0}{1}|{2}|{3}|";
        private const string COMMAND = "12";
        private String _idTerminal;
        private String _idUser;
        private String _nameProfile;

        public CallByProfile() : base( COMMAND ){}

        /// <summary>
        /// Expects at least three elements: user id, terminal id and profile name, in that order.
        /// </summary>
        internal override void BuildData( String[] data )
        {
            _idUser = data[0];
            _idTerminal = data[1];
            _nameProfile = data[2];
        }

        internal override void BuildFullMessage()
        {
            // Example: message id 2 with ("U1", "T9", "P") gives "00212T9|P|U1|".
            FullMessage = String.Format( _callFormat, IdAndCommand, _idTerminal, _nameProfile, _idUser );
        }
    }
}
