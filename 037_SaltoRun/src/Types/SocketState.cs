/*
 * Pairs a socket with a 524300-byte buffer allocated anew for each instance.
 */
using System;
using System.Net.Sockets;

namespace Salto.Run.Types
{
    public class SocketState
    {
        public const int BEFFER_SIZE = 524300;
        public byte[] Buffer = new byte[BEFFER_SIZE];
        public Socket WorkSocket;
    }
}
