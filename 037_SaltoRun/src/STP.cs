/*
 * Frames SHIP text for sending and unframes received bytes. CreatePacket puts STP/00/ and the
 * character count in front of a message and encodes the whole in ISO-8859-1. ParsePacket decodes
 * the bytes, checks the name and version fields, and cuts the payload to the stated length.
 */
using System;
using System.Text;

namespace Salto.Run
{
    /// <summary>
    /// Salto Transport Protocol
    /// </summary>
	public static class STP
	{
        /// <summary>
        /// ISO-8859-1 stores one byte per character, so for Latin-1 text the character count in the
        /// header equals the payload's byte count.
        /// </summary>
        private static Encoding _encoding = Encoding.GetEncoding("ISO-8859-1");

        /// <summary>
        /// 524288 characters, which is 512 KiB of ISO-8859-1 text; CreatePacket rejects any longer
        /// message before framing it.
        /// </summary>
        public const int MAX_MSG_LENGTH = 524288;
        public const string PROTOCOL_NAME = "STP";
        public const string PROTOCOL_VERSION = "00";

		/// <summary>
		/// Создание протокольного пакета
		/// </summary>
		/// <param name="message"> сообщение </param>
		/// <returns> протокольный пакет </returns>
		public static byte[] CreatePacket(string message)
		{
            if (message.Length > MAX_MSG_LENGTH)
			{
                throw new ArgumentException("Message is too long");
            }
            Salto.Log.DebugFormat("{0}/{1}/{2}/{3}", PROTOCOL_NAME, PROTOCOL_VERSION, message.Length, message);
            // Example: the 4-character message abcd becomes the bytes of STP/00/4/abcd.
            return _encoding.GetBytes(String.Format("{0}/{1}/{2}/{3}", PROTOCOL_NAME, PROTOCOL_VERSION, message.Length, message));
        }

        public static string ParsePacket(byte[] data, int count)
		{
            // разбор протокола
            string result = _encoding.GetString(data, 0, count);
            Salto.Log.DebugFormat("Got {0}", result);
            // The header fields are taken by cutting off text up to each slash in turn; only the
            // first three slashes are consumed, so slashes inside the payload are kept.
            string protocolName = result.Substring(0, result.IndexOf("/"));
            if (protocolName != PROTOCOL_NAME)
                throw new ArgumentException("Invalid protocol name");

            result = result.Substring(result.IndexOf("/") + 1);
            string protocolVersion = result.Substring(0, result.IndexOf("/"));
            if (protocolVersion != PROTOCOL_VERSION)
                throw new ArgumentException("Invalid version of protocol");

            result = result.Substring(result.IndexOf("/") + 1);
            string lenSzt = result.Substring(0, result.IndexOf("/"));
            int len = 0;
            // A length that is not a number leaves len at 0, and the returned payload is then
            // empty.
            int.TryParse(lenSzt, out len);

            string response = result.Substring(lenSzt.Length + 1);
            // Characters beyond the stated length are dropped, while a shorter payload is returned
            // as received; e.g. STP/00/4/abcdef yields abcd.
            if (response.Length > len)
                response = response.Substring(0, len);

            return response;
        }
    }
}
