/*
 * IntervalId is an immutable key made of a time zone number, a start and an end DateTime, and a
 * days value. Equality and hashing cover all four fields, so it can key dictionaries by value.
 */
using System;

namespace CSharpRunUtils.AssociationStorage
{
    internal class IntervalId
    {
        internal int TimeZoneId { get; private set; }
        internal DateTime Start { get; private set; }
        internal DateTime End { get; private set; }
        internal int Days { get; private set; }

        public IntervalId(int timeZoneId, DateTime start, DateTime end, int days)
        {
            this.TimeZoneId = timeZoneId;
            this.Start = start;
            this.End = end;
            this.Days = days;
        }

        public override string ToString()
        {
            var buf = new System.Text.StringBuilder();
            buf.Append("{");
            buf.AppendFormat("TimeZoneId:{0} ", this.TimeZoneId);
            // DateTime values are formatted with the current culture's default format, so this
            // text differs between cultures.
            buf.AppendFormat("Start:{0} ", this.Start);
            buf.AppendFormat("End:{0} ", this.End);
            buf.AppendFormat("Days:{0}", this.Days);
            buf.Append("}");
            return buf.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this.GetType() != obj.GetType()) return false;

            var otherObj = obj as IntervalId;
            return this.TimeZoneId.Equals(otherObj.TimeZoneId) &&
                this.Start.Equals(otherObj.Start) &&
                this.End.Equals(otherObj.End) &&
                this.Days.Equals(otherObj.Days);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the four field hashes with the 17/23 scheme under unchecked, so the
                // arithmetic wraps instead of throwing.
                var hash = 17;
                hash = hash * 23 + this.TimeZoneId.GetHashCode();
                hash = hash * 23 + this.Start.GetHashCode();
                hash = hash * 23 + this.End.GetHashCode();
                hash = hash * 23 + this.Days.GetHashCode();
                return hash;
            }
        }
    }
}
