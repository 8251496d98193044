using System.Linq;
using ITV.Misc;

namespace SharpUtils
{
    internal static class Errors { }

    internal static class MsgExtensions
    {
        /// <summary>True when any of the named parameters differs between the two messages.</summary>
        internal static bool AreParamsChanged(this Msg current, Msg old, string[] names)
        {
            return names.Any(n => current.GetParam(n) != old.GetParam(n));
        }

        internal static string Build(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }

    namespace Synchronization
    {
        /// <summary>One object type of the synchronized tree and the types allowed under it.</summary>
        internal sealed class TypeTreeElement
        {
            internal readonly string CoreType;
            internal readonly TypeTreeElement[] Children;

            internal TypeTreeElement(string coreType, TypeTreeElement[] children = null)
            {
                CoreType = coreType;
                Children = children ?? new TypeTreeElement[0];
            }
        }
    }
}
