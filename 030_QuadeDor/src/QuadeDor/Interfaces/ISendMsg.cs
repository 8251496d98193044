/*
 * Defines a messaging contract: a read-only core identifier plus two send methods, one taking a
 * string parameter, one a dictionary.
 */
using System.Collections.Generic;

using ITV.Misc;

namespace QuadeDor.Interfaces
{
#pragma warning disable CS1591
    internal interface ISendMsg
    {
        string CoreId { get; }
        void SendMessage(string action, string param0 = "");
        void SendExtensionMessage(string action, IDictionary<string, object> param = null);

    }
}
