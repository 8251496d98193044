/*
 * Parameter keys for a position: latitude under x, longitude under y, course under a, plus the
 * geometry reaction name.
 */
namespace SharpHandlers {
    public static class MapGeo {
        // Param keys
        public const string PARAM_LATITUDE = "x";
        public const string PARAM_LONGTITUDE = "y";
        public const string PARAM_COURSE = "a";

        // Reactions
        public const string REACT_SET_OBJECT_GEOMETRY = "SET_OBJECT_GEOMETRY";
    }
}
