/*
 * Keys for map coordinates and heading, plus a geometry reaction name.
 */
namespace SharpHandlers
{
    public static class MapGeo
    {
        public const string PARAM_LATITUDE = "x";
        public const string PARAM_LONGTITUDE = "y";
        public const string PARAM_COURSE = "a";
        public const string REACT_SET_OBJECT_GEOMETRY = "SET_OBJECT_GEOMETRY";
    }
}
