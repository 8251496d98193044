/*
 * Builds the server address and login for a connection from a Msg, and compares parameter sets so
 * a caller can tell whether the connection settings have changed.
 */
using System;

using ITV.Misc;

using Elrevex;

namespace QuadeDor
{
    /// <summary>
    /// Parameters needed to establish a connection with OnGuard server.
    /// </summary>
    internal struct ConnectionParameters
    {
        internal readonly string Server;
        internal readonly ushort Port;
        internal readonly string RootId;
        internal readonly Credentials Credentials;

        /// <summary>
        /// Reads "server", "server_port", "login" and "password" from the message. The password is
        /// decrypted with the key parsed from "guid".
        /// </summary>
        internal ConnectionParameters(Msg parameters)
        {
            Server = parameters.GetParam("server");
            // The port is parsed with ushort.Parse, so it must be a whole number from 0 to 65535.
            Port = parameters.GetParamAs<ushort>("server_port", ushort.Parse);
            RootId = parameters.SourceId;

            Guid key;
            // A missing or malformed "guid" does not throw. The key falls back to Guid.Empty and
            // decryption still runs.
            if (!Guid.TryParse(parameters.GetParam("guid"), out key))
            {
                key = Guid.Empty;
            }
            Credentials = new Credentials()
            {
                User_name = parameters.GetParam("login"),
                Password = CryptoUtils.DecryptAES256(parameters.GetParam("password"), key),
                Directory_id = "id-1",
            };
        }

        /// <summary>
        /// Compares Server, Port and Credentials
        /// </summary>
        public override bool Equals(object obj)
        {
            if ((obj == null) || !(obj is ConnectionParameters))
            {
                return false;
            }
            var cp = (ConnectionParameters)obj;
            // RootId is not compared, so parameters from different source IDs with the same
            // server, port and credentials compare equal.
            return cp.Port == Port && cp.Server == Server && cp.Credentials.Equals(Credentials);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() * 65535 * Port * Server.CompareTo(Credentials.Password);
        }
    }

    /// <summary>
    /// Carries one value of T with an event. The value is fixed when the args are created.
    /// </summary>
    internal class ChannelArgs<T> : EventArgs
    {
        internal readonly T Data;
        internal ChannelArgs(T data) { Data = data; }
    }
}
