/*
 * Department list request; the constructor sets HideDismissed to true, while
 * EmployeeGetListRequest leaves it false.
 */
namespace QuadeDor.WebAPI
{
    public class DepartmentGetAllRequest : LocalizedRequest
    {
        public bool HideDismissed { get; set; }
        public bool SubscriptionEnabled { get; set; }

        public DepartmentGetAllRequest() : base() { HideDismissed = true; }
    }
}
