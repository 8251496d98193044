/*
 * Holds a parsed device reply and turns it into a readable message. The constructor marks the
 * reply as an error when the error code is not empty. It builds resource keys from the port and
 * from the error code or command, and ToString looks up the text stored under those keys.
 */
using System;
using System.Text;
using QuadeDor.run.Devices;
using QuadeDor.run.Interfaces;

namespace QuadeDor.run.Telegrams.Response
{
    class Response : IData<string,DevPort>
    {
        private bool _isError;
        private string _id;
        private string _command;
        private string _codeError;

        public string IdAndCommand { get; private set; }

        public string TypeAck { get; private set; }

        public string TypeError { get; private set; }

        public DevPort Port { get; set; }

        public bool IsError
        {
            get { return _isError; }
            private set { _isError = value; }
        }

        public Response( string id, string command, string codeError, DevPort port )
        {
            _id = id;
            _command = command;
            _codeError = codeError;
            Port = port;
            IdAndCommand = _id + _command;
            IsError = _codeError != String.Empty;
            // TypeError and TypeAck are not display text; ToString uses them as resource key
            // names.
            TypeError = IsError ? String.Format( Properties.Resources.ErrorFormat, port.ToString( "d" ), _codeError ) : String.Empty;
            TypeAck = String.Format(Properties.Resources.ACK_FORMAT, port.ToString( "d" ), _command );
        }

        public String Serialize()
        {
            // Concatenates the raw id, command and error code with the text that ToString
            // resolves.
            return _id + _command + _codeError + this;
        }

        public override string ToString()
        {
            if ( IsError )
                return Properties.Resources.ResourceManager.GetString( TypeError );
            // An empty command means no acknowledgement key applies, so the connection-error text
            // is returned instead.
            if( _command != String.Empty )
            {
                return Properties.Resources.ResourceManager.GetString( TypeAck );
            }
            return Properties.Resources.ErrorConnect;
        }
    }
}
