/*
 * Reply holding the schedule's days, each a list of intervals.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class ScheduleGetIntervalsResponse : LocalizedResponse
    {
        public List<DayDetails> Days { get; set; }

        public ScheduleGetIntervalsResponse() : base() { }
    }
}
