/*
 * Schedule delete request; tokens go in the inherited Tokens list.
 */
namespace QuadeDor.WebAPI
{
    public class ScheduleDeleteRequest : DeleteRequest
    {
        public ScheduleDeleteRequest() : base() { }
    }
}
