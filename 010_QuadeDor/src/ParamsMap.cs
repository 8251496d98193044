/*
 * Map parameter keys, each written as its constant name in lowercase.
 */
namespace QuadeDor
{
    internal static class ParamsMap
    {
        internal const string ALL_PARAMS_TO_MAP = "all_params_to_map";

        internal const string COLOR = "color";
        internal const string POINT_DIST = "point_dist";
    }
}
