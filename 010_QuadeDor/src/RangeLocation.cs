/*
 * Location that covers a span of object ids on one unit and line rather than a single id; its own
 * ObjId stays null.
 */
namespace QuadeDor
{
    class RangeLocation : Location
    {
        internal int StartId { get; private set; }
        internal int EndId { get; private set; }

        public RangeLocation(int? unit, int? sensorLine, int startId, int endId) 
            : base(unit, sensorLine, null) 
        {
            StartId = startId;
            EndId = endId;
        }

        public override int GetHashCode()
        {
            var hash = base.GetHashCode();
            hash = hash * 23 + StartId.GetHashCode();
            hash = hash * 23 + EndId.GetHashCode();
            return hash;
        }

        public override bool Equals(Location location)
        {
            // Matches only a location with a non-null unit and object id, the same unit and line,
            // and StartId <= ObjId <= EndId; e.g. the range 1..57 accepts ObjId 57 but not 58.
            if (location.Unit != null)
                if (location.Unit == Unit && location.SensorLine == SensorLine && location.ObjId != null)
                    if (StartId <= location.ObjId && location.ObjId <= EndId)
                        return true;
            return false;  
        }
    }
}
