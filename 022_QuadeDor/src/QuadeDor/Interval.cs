/*
 * Holds one span of a day in minutes together with an access type and that type's colour; an end
 * of 1440 or more is clamped to 1439, the day's last minute.
 */
using System.Drawing;

namespace QuadeDor
{
    class Interval
    {
        internal int AcsType { get; private set; }
        internal int BeginMinutes { get; set; }
        internal int EndMinutes { get; set; }
        internal Color Color { get; private set; }
        internal Interval(int acsType, int beginMinutes, int endMinutes)
        {
            this.AcsType = acsType;
            this.BeginMinutes = beginMinutes;
            this.EndMinutes = endMinutes >= 1440 ? 1439 : endMinutes;
            this.Color = WrapperUtils.GetAcsColor(acsType);
        }
    }
}
