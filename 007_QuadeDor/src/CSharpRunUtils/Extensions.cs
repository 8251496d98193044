/*
 * Small LINQ-style helpers: running an action over every item, running it on a value only when
 * that value is not null, and building a hash set from a sequence.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using CSharpRunUtils.IntellectTree;
namespace CSharpRunUtils
{
    static class Extensions
    {
        /// <summary>
        /// Throws ArgumentNullException, with no parameter name, if either argument is null; items
        /// are visited in enumeration order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> func)
        {
            if ((source == null) || (func == null))
            {
                throw new System.ArgumentNullException();
            }

            foreach (var item in source)
            {
                func.Invoke(item);
            }
        }

        /// <summary>
        /// func is required even when source is null; a null source just skips the call.
        /// </summary>
        public static void NotNull<T>(this T source, Action<T> func)
        {
            if (func == null)
            {
                throw new System.ArgumentNullException();
            }
           
            if (source != null)
            {
                func.Invoke(source);
            }
        }

        /// <summary>
        /// Duplicates collapse under the default equality comparer.
        /// </summary>
        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source)
        {
            return new HashSet<T>(source);
        }
    }
}
