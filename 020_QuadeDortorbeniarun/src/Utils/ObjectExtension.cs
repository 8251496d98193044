using System;

namespace QuadeDor.torbenia_run.Utils
{
    internal static class ObjectExtension
    {
        // Constants
        private const double DELTA = 0.0001;
        /// <summary>
        /// Executes action if first parameter is not null
        /// </summary>
        internal static void IfNotNull<T>(this T obj, Action<T> action)
        {
            if (obj == null || action == null)
            {
                return;
            }
            action(obj);
        }
        internal static bool EqualsTo(this double first, double second)
        {
            // Tolerance comparison: 1.00005 equals 1.0, while 1.0002 does not.
            return Math.Abs(first - second) <= DELTA;
        }
        /// <summary>
        /// Checks whether string is null, empty or has only white-spaces
        /// </summary>
        internal static bool IsNull(this string str)
        {
            // Whitespace-only strings count as null here, unlike a plain null check.
            return string.IsNullOrWhiteSpace(str);
        }
    }
}
