/*
 * A value type, so a list element is changed by assigning a whole new IntervalInfo.
 */
using Newtonsoft.Json;

namespace QuadeDor.WebAPI
{
    public struct IntervalInfo
    {
        public int Start { get; set; }
        public int Finish { get; set; }
    }
}
