/*
 * The add-user telegram (command "06"). Its body is the id-and-command prefix followed by the
 * field list that UserData formats.
 */
using QuadeDor.run.Telegrams.Abstract;
using SharpUtils;
using QuadeDor.run.Devices;

namespace QuadeDor.run.Telegrams.Request
{
    internal class AddUser : RequestTelegram<UserData>
    {
        private const string COMMAND = "06";
        internal UserData _userData;

        public AddUser() :  base( COMMAND ){}

        internal override void BuildData( UserData userData )
        {
            _userData = userData;
        }

        internal override void BuildFullMessage()
        {
            // Example: id 7 gives the prefix "00706", and the UserData fields follow directly with
            // no separator.
            FullMessage = IdAndCommand + _userData.GetMessage();
        }
    }
}
