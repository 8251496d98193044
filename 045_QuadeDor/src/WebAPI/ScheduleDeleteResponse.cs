/*
 * Schedule delete reply; it adds nothing to DeleteResponse.
 */
namespace QuadeDor.WebAPI
{
    public class ScheduleDeleteResponse : DeleteResponse
    {
        public ScheduleDeleteResponse() : base() { }
    }
}
