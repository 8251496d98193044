/*
 * Schedule set request; Days starts as an empty list and uses the same DayDetails shape as
 * ScheduleGetIntervalsResponse.
 */
using System;
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class ScheduleSetRequest : SetRequest
    {
        public int Period { get; set; }
        public DateTime StartDate { get; set; }
        public bool Weekly { get; set; }
        public List<DayDetails> Days { get; set; }

        public ScheduleSetRequest() : base() { Days = new List<DayDetails>(); }
    }
}
