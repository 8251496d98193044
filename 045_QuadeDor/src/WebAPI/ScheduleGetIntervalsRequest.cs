/*
 * Asks for the day intervals of the schedule named by ScheduleToken.
 */
namespace QuadeDor.WebAPI
{
    public class ScheduleGetIntervalsRequest : LocalizedRequest
    {
        public int ScheduleToken { get; set; }
    }
}
