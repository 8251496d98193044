/*
 * Identifies a device or event source by unit, sensor line and object id; any of these may be null
 * when absent or non-numeric.
 */
using System;

namespace QuadeDor
{
    class Location : IEquatable<Location>
    {
        internal Location() { }

        internal Location(int? unit, int? sensorLine, int? objId)
        {
            Unit = unit;
            SensorLine = sensorLine;
            ObjId = objId;
        }
        protected internal int? Unit { get; protected set; }
        protected internal int? SensorLine { get; protected set; }
        protected internal int? ObjId { get; protected set; }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            return Equals(obj as Location);
        }
        public override int GetHashCode()
        {
            var hash = 17;
            hash = hash * 23 + Unit.GetHashCode();
            hash = hash * 23 + SensorLine.GetHashCode();
            hash = hash * 23 + (Unit == null && SensorLine == null ? 0 : ObjId.GetHashCode());
            return hash;
        }
        public virtual bool Equals(Location location)
        {
            // A location with both unit and line null acts as a wildcard for any object id, e.g.
            // (null,null,null) equals (null,null,5); GetHashCode drops ObjId in that case to
            // match.
            if (location.Unit == Unit && location.SensorLine == SensorLine && this.Unit == null && this.SensorLine == null)
                return true;
            // Otherwise all three parts must be equal, with null equal only to null.
            if (location.Unit == Unit && location.SensorLine == SensorLine && location.ObjId == this.ObjId)
                return true;
            return false;
        }
    }
}
