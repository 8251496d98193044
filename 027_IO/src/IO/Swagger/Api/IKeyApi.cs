using IO.Swagger.Client;
using System.Threading.Tasks;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Contract for listing keys and key rings, which are two separate collections with their own
    /// result types, GetKeysOutputWithTime and GetKeyRingsOutputWithTime. Both take the same eight
    /// optional query parameters in the same order: expand, filter, searchString, count, orderby,
    /// select, skip and top. Each parameter defaults to null, and null leaves it out of the request
    /// entirely. Because the two listing calls share an identical signature and differ only in
    /// name, calling the wrong one still compiles, and the mistake only shows up as the wrong
    /// result type at the point where the value is used. When paging, skip and top should travel
    /// together; for example, skip 0 with top 50 asks for the first fifty entries. If count is left
    /// as null or set to false, the server's handling of the total count is not controlled by this
    /// client, so callers should not assume a total will be present.
    /// </summary>
    public interface IKeyApi : IApiAccessor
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
        /// <returns>GetKeyRingsOutputWithTime</returns>
        GetKeyRingsOutputWithTime V10KeyRingsGet (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>ApiResponse of GetKeyRingsOutputWithTime</returns>
        ApiResponse<GetKeyRingsOutputWithTime> V10KeyRingsGetWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>GetKeysOutputWithTime</returns>
        GetKeysOutputWithTime V10KeysGet (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>ApiResponse of GetKeysOutputWithTime</returns>
        ApiResponse<GetKeysOutputWithTime> V10KeysGetWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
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
        /// <returns>Task of GetKeyRingsOutputWithTime</returns>
        System.Threading.Tasks.Task<GetKeyRingsOutputWithTime> V10KeyRingsGetAsync (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>Task of ApiResponse (GetKeyRingsOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetKeyRingsOutputWithTime>> V10KeyRingsGetAsyncWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>Task of GetKeysOutputWithTime</returns>
        System.Threading.Tasks.Task<GetKeysOutputWithTime> V10KeysGetAsync (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>Task of ApiResponse (GetKeysOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetKeysOutputWithTime>> V10KeysGetAsyncWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        #endregion Asynchronous Operations
    }
}
