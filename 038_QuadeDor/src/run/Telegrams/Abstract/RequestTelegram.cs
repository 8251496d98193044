/*
 * Base class for outgoing telegrams. The constructor assigns a three-digit message id and prefixes
 * it to the command code. Subclasses store their input in BuildData and compose FullMessage in
 * BuildFullMessage. Serialize frames that text with STX and ETX bytes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuadeDor.run.Devices;
using QuadeDor.run.Interfaces;

namespace QuadeDor.run.Telegrams.Abstract
{
    internal abstract class RequestTelegram<T> : IData<IEnumerable<byte>,DevPort>
    {
        /// <summary>
        /// A static field in a generic class exists once per closed type. CallById and
        /// CallByProfile share one counter, while AddUser, DeleteUser and ImAlive each have their
        /// own.
        /// </summary>
        static int _messageId;

        internal const byte STX = 0x02;
        internal const byte ETX = 0x03;

        public DevPort Port { get; set; }

        public string IdAndCommand { get; private set; }

        public string FullMessage { get; protected set; }

        internal abstract void BuildData( T data );

        internal abstract void BuildFullMessage();

        public RequestTelegram( string command )
        {
            // The counter wraps from 999 to 0, so the id always fits three digits. The first
            // telegram of a type gets "001".
            _messageId = _messageId == 999 ? 0 : _messageId + 1;
            IdAndCommand = string.Format( "{0:D3}{1}", _messageId, command );
        }

        public IEnumerable<byte> Serialize()
        {
            // The text is encoded with the system default code page and then converted to UTF-8
            // bytes before framing.
            byte[] utf8Bytes = Encoding.Convert(Encoding.Default, Encoding.UTF8, Encoding.Default.GetBytes(FullMessage));
            return Enumerable.Repeat(STX, 1).Concat(utf8Bytes).Concat(Enumerable.Repeat(ETX, 1));
        }
    }
}
