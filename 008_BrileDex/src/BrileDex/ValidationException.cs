/*
 * Exception type for validation failures, built from a message and optionally an inner exception.
 */
namespace BrileDex
{
    using System;

    internal class ValidationException : Exception
    {
        internal ValidationException(string message) : base(message)
        {
        }
        internal ValidationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
