/*
 * The keep-alive telegram (command "00"). It consists only of the message id and the command.
 */
using QuadeDor.run.Devices;
using QuadeDor.run.Telegrams.Abstract;

namespace QuadeDor.run.Telegrams.Request
{
    class ImAlive : RequestTelegram<int>
    {
        private const string COMMAND = "00";

        public ImAlive() : base( COMMAND )
        {}

        internal override void BuildData( int data )
        {
            // The int argument is ignored. The message is built here, and BuildFullMessage
            // rebuilds the same text, for example "00500".
            BuildFullMessage();
        }

        internal override void BuildFullMessage()
        {
            FullMessage = IdAndCommand;
        }
    }
}
