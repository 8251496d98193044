/*
 * Department delete request; tokens go in the inherited Tokens list.
 */
namespace QuadeDor.WebAPI
{
    public class DepartmentDeleteRequest : DeleteRequest
    {
        public DepartmentDeleteRequest() : base() { }
    }
}
