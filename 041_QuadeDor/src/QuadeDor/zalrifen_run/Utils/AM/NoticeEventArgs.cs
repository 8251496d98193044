/*
 * Immutable carrier for one message string set at construction.
 */
using System;

namespace QuadeDor.zalrifen_run.Utils.AM
{
    internal class NoticeEventArgs
    {
        internal String Message { get; private set; }

        internal NoticeEventArgs(String message)
        {
            this.Message = message;
        }
    }
}
