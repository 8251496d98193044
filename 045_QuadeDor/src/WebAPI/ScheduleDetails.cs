/*
 * Schedule header with period, start date and weekly flag; the day intervals are not held here and
 * are asked for with ScheduleGetIntervalsRequest.
 */
using System;

namespace QuadeDor.WebAPI
{
    public class ScheduleDetails : Details
    {
        public int ModificationStatus { get; set; }
        public int Period { get; set; }
        public DateTime StartDate { get; set; }
        public bool Weekly { get; set; }

        public ScheduleDetails() : base() { }
    }
}
