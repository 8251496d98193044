namespace QuadeDor.WebAPI
{
    /// <summary>
    /// Reply to an employee save.
    /// </summary>
    public class EmployeeSetResponse : SetResponse
    {
        public EmployeeSetResponse() : base() { }
    }
}
