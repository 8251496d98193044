/*
 * Department set reply; the token comes back in ResultToken.
 */
namespace QuadeDor.WebAPI
{
    public class DepartmentSetResponse : SetResponse
    {
        public DepartmentSetResponse() : base() { }
    }
}
