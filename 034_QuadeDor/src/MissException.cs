/*
 * Raised by PCSCDriver.GetContext when a reader name is not in its list.
 */
using System;


namespace QuadeDor
{
    internal class MissException : Exception
    {
        public MissException(string message)
            : base(message) { }
    }
}
