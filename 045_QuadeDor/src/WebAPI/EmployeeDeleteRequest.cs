/*
 * Employee delete request; tokens go in the inherited Tokens list.
 */
namespace QuadeDor.WebAPI
{
    public class EmployeeDeleteRequest : DeleteRequest
    {
        public EmployeeDeleteRequest() : base() { }
    }
}
