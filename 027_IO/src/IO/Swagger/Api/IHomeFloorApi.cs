using IO.Swagger.Client;
using System.Threading.Tasks;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Contract for listing home floors, which is read only: no create, update or delete is
    /// declared here. The parameters follow the common query pattern used across these interfaces:
    /// expand, filter, searchString, count, orderby, select, skip and top. Each one is nullable and
    /// defaults to null, so an argument left out is not sent, and the server applies its own
    /// default paging and ordering. Skip and top are meant to be used together to page through
    /// results, for example skip 40 with top 20 asks for the third page of twenty. Because so many
    /// of the parameters are strings and sit next to each other, passing them by position can
    /// easily mix up filter, orderby and select without any compiler error, so named arguments are
    /// the safer choice for callers.
    /// </summary>
    public interface IHomeFloorApi : IApiAccessor
    {
    
    #region Synchronous Operations
        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>GetHomeFloorOutputWithTime</returns>
        GetHomeFloorOutputWithTime V10HomeFloorsGet (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>ApiResponse of GetHomeFloorOutputWithTime</returns>
        ApiResponse<GetHomeFloorOutputWithTime> V10HomeFloorsGetWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        #endregion Synchronous Operations

        #region Asynchronous Operations
        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>Task of GetHomeFloorOutputWithTime</returns>
        System.Threading.Tasks.Task<GetHomeFloorOutputWithTime> V10HomeFloorsGetAsync (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>Task of ApiResponse (GetHomeFloorOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetHomeFloorOutputWithTime>> V10HomeFloorsGetAsyncWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        #endregion Asynchronous Operations
    }
}
