/*
 * Schedule list reply; Schedule holds the returned ScheduleDetails.
 */
using System.Collections.Generic;

namespace QuadeDor.WebAPI
{
    public class ScheduleGetListResponse : GetListResponse
    {
        public List<ScheduleDetails> Schedule { get; set; }

        public ScheduleGetListResponse() : base() { }
    }
}
