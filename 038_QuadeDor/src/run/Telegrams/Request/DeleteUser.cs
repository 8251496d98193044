/*
 * The delete-user telegram (command "08"). It carries only the user's id, terminated by '|'.
 */
using System;
using QuadeDor.run.Telegrams.Abstract;
using SharpUtils;

namespace QuadeDor.run.Telegrams.Request
{
    internal class DeleteUser : RequestTelegram<User>
    {
        private const string _formatDelete = "{0}{1}|";
        private const string COMMAND = "08";
        private String _idDeleteUser;

        public DeleteUser() :  base( COMMAND ){}

        internal override void BuildData( User data )
        {
            _idDeleteUser = data.Id;
        }

        internal override void BuildFullMessage()
        {
            // Example: message id 1 and user "42" give "0010842|".
            FullMessage = String.Format( _formatDelete, IdAndCommand, _idDeleteUser );
        }
    }
}
