/*
 * Parses a received byte buffer into a Response. Byte 0 is skipped. Bytes 1–3 hold the message id,
 * bytes 4–5 the command, and the bytes from 6 onward the error code.
 */
using System;
using System.Linq;
using System.Text;
using QuadeDor.run.Devices;
using QuadeDor.run.Telegrams.Response;

namespace QuadeDor.run.Factories
{
    internal static class FactoryResponse
    {
        public static Response GetResponse( Byte[] data, int count, DevPort port )
        {
            if ( data == null )
                throw new ArgumentNullException( "data" );
            // Shorter buffers lack the id and command fields, so the caller receives null instead
            // of a Response.
            if ( count < 6 )
                return null;
            String id = Encoding.ASCII.GetString( data, 1, 3 );
            String command = Encoding.ASCII.GetString( data, 4, 2 );
            // Only the first count bytes are searched, so leftover bytes from a reused buffer are
            // ignored.
            String codeError = GetErrorCode( data.Take( count ).ToArray() );
            return new Response( id, command, codeError, port );
        }

        /// <summary>
        /// The error code runs from offset 6 to the first '|' (0x7C), or else to the first ETX
        /// (0x03), or else to the end. Example: STX "001" "06" "12|" gives "12", and STX "001" "06"
        /// ETX gives the empty string, which means no error.
        /// </summary>
        private static String GetErrorCode( Byte[] data )
        {
            int indexOfEtx = data.ToList().IndexOf( 0x03 );
            if ( indexOfEtx == -1 )
                indexOfEtx = data.Length;
            int indexOfVertical = data.ToList().IndexOf( 0x7C );
            String error;
            if ( indexOfVertical != -1 )
            {
                error = Encoding.ASCII.GetString( data, 6, indexOfVertical - 6 );
            }
            else
            {
                error = indexOfEtx == 6 ? String.Empty : Encoding.ASCII.GetString( data, 6, indexOfEtx - 6 );
            }
            return error;
        }
    }
}
