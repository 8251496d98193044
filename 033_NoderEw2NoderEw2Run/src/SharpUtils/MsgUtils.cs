using System.Linq;
using ITV.Misc;

namespace SharpUtils
{
    internal static class MsgUtils
    {
        /// <summary>The react's parameters as " (name=value, ...)", or "" when it has none.</summary>
        internal static string AddInfoFromReact(Msg react)
        {
            var ps = react.GetParamNames().Select(n => n + "=" + react.GetParam(n)).ToArray();
            return ps.Length == 0 ? string.Empty : " (" + string.Join(", ", ps) + ")";
        }
    }
}
