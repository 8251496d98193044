/*
 * One schedule day as a list of time intervals; the list starts empty, so intervals can be added
 * right away.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuadeDor.WebAPI
{
    public class DayDetails
    {
        public List<IntervalInfo> Intervals { get; set; }

        public DayDetails() : base()
        {
            Intervals = new List<IntervalInfo>();
        }
    }
}
