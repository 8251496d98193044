using System.Collections.Generic;
using System.Linq;

namespace IO.Swagger.Model
{
    /// <summary>
    /// The hash of a list property from its items in order, as Equals compares them with SequenceEqual.
    /// </summary>
    internal static class ListHash
    {
        internal static int Of<T>(IEnumerable<T> items)
        {
            unchecked // Overflow is fine, just wrap
            {
                return items.Aggregate(41, (h, e) => h * 59 + (e == null ? 0 : e.GetHashCode()));
            }
        }
    }
}
