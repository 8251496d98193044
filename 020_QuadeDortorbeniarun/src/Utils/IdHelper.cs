/*
 * Generates the first free child id of the form "base.n", trying n from 1 to 999. For example,
 * base "7" with "7.1" and "7.2" taken gives "7.3". When all 999 are taken, it logs an error and
 * returns string.Empty.
 */
using System.Collections.Generic;
using QuadeDor.torbenia_run.Storage;

namespace QuadeDor.torbenia_run.Utils
{
    internal static class IdHelper
    {
        // Const
        private const int MAX_OBJECT_ID = 1000;
        internal static string GetNewId(string baseId, List<TorbeniaStorageBase> existingObjects)
        {
            for (var i = 1; i < MAX_OBJECT_ID; i++)
            {
                var potentialId = string.Format("{0}.{1}", baseId, i);
                if (!existingObjects.Exists(e => e.IntellectId == potentialId))
                {
                    return potentialId;
                }
            }
            Log.Error("Can't create new id - too many objects");
            return string.Empty;
        }
    }
}
