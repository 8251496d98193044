/*
 * Department delete reply; it adds nothing to DeleteResponse.
 */
namespace QuadeDor.WebAPI
{
    public class DepartmentDeleteResponse : DeleteResponse
    {
        public DepartmentDeleteResponse() : base() { }
    }
}
