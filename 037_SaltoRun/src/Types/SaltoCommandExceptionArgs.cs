/*
 * Event data that pairs a command name with exception text, both fixed at construction.
 */
using System;

namespace Salto.Run.Types
{
    internal class SaltoCommandExceptionArgs : EventArgs
    {
        internal string ExceptionString { get; private set; }
        internal string CommandName { get; private set; }

        internal SaltoCommandExceptionArgs(string commandName, string exc)
        {
            ExceptionString = exc;
            CommandName = commandName;
        }
    }
}
