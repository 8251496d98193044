/*
 * Schedule list request that uses only the inherited list fields.
 */
namespace QuadeDor.WebAPI
{
    public class ScheduleGetListRequest : GetListRequest
    {
        public ScheduleGetListRequest() : base() { }
    }
}
