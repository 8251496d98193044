/*
 * Employee list filter; DepartmentUsed must be set by hand, unlike the derived flag in
 * CardGetListRequest, and HideDismissed defaults to false.
 */
namespace QuadeDor.WebAPI
{
    public class EmployeeGetListRequest : GetListRequest
    {
        public int DepartmentToken { get; set; }
        public bool DepartmentUsed { get; set; }
        public bool HideDismissed { get; set; }

        public EmployeeGetListRequest() : base() { }
    }
}
