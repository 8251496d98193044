/*
 * Carries the outcome of checking a user: the user id, access and authorization flags, the
 * authorization time, an error code, and per-door availability. A new result starts with
 * everything false, zero or None, and a four-element door array.
 */
using System;

namespace QuadeDor.jalrofen_run.SDK.Data
{
    class JalrofenVerifyResult
    {
        internal int UserId { get; set; }

        internal bool IsAccessibility { get; set; }

        internal bool IsVisitor { get; set; }

        internal bool IsAuthorized { get; set; }

        internal DateTime AuthorizedTime { get; set; }

        internal JalrofenAutentificationError Error { get; set; }

        internal bool[] AvaliableDoors { get; private set; }

        public JalrofenVerifyResult()
        {
            UserId = 0;
            IsAccessibility = false;
            IsVisitor = false;
            IsAuthorized = false;
            AuthorizedTime = default(DateTime);
            Error = JalrofenAutentificationError.None;
            // The array always has four entries, all false at first; the array reference cannot be
            // replaced from outside, but its elements can still be set.
            AvaliableDoors = new bool[4];
        }
    }
}
