/*
 * Exception carrying a DBError category and, for duplicate cases, the database IDs involved; the
 * shorter constructor sets an empty ID list, so DuplicatesIDS is non-null when built through it.
 */
using System;
using System.Collections.Generic;

namespace QuadeDor.DeviceProtocol
{
    class EmpException : Exception
    {
        public EmpException(DBError typeProblem, IEnumerable<int> duplicatesID, string message) : base(message)
        {
            this.ProblemType = typeProblem;
            this.DuplicatesIDS = duplicatesID;
        }

        public EmpException(DBError typeProblem, string message) : base(message) { this.ProblemType = typeProblem; this.DuplicatesIDS = new int[0]; }

        internal IEnumerable<int> DuplicatesIDS { get; private set; }
        internal DBError ProblemType { get; private set; }
    }
}
