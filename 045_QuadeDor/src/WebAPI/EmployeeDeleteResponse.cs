/*
 * Employee delete reply; it adds nothing to DeleteResponse.
 */
namespace QuadeDor.WebAPI
{
    public class EmployeeDeleteResponse : DeleteResponse
    {
        public EmployeeDeleteResponse() : base() { }
    }
}
