using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ITimeZoneApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Get time zones..
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="expand">OData expression for expand. (optional)</param>
        /// <param name="filter">OData expression for filter. (optional)</param>
        /// <param name="searchString">SearchString to use when searching for time zones. I.e. empty search string will give all time zones. (optional)</param>
        /// <param name="accessRightId">this parameter needs to be a array&lt;guid&gt; but it as a bug it currently only supports a single id.  (optional)</param>
        /// <param name="accessDomainId">domain where the accessrightid is located (optional)</param>
        /// <param name="accessRightType">this is the AccessRightType, can be care, entry, approved etc (optional, default to AllProfileTypes)</param>
        /// <param name="count">count relevant (optional)</param>
        /// <param name="orderby">OData order by. (optional)</param>
        /// <param name="select">OData expression for select. (optional)</param>
        /// <param name="skip">OData skip. (optional)</param>
        /// <param name="top">OData top. (optional)</param>
        /// <returns>GetTimeZoneOutputWithTime</returns>
        GetTimeZoneOutputWithTime V10TimeZonesGet(string expand = null, string filter = null, string searchString = null, string accessRightId = null, string accessDomainId = null, AccessRightType1 accessRightType = AccessRightType1.AllProfileTypes, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <summary>
        /// Get time zones..
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="expand">OData expression for expand. (optional)</param>
        /// <param name="filter">OData expression for filter. (optional)</param>
        /// <param name="searchString">SearchString to use when searching for time zones. I.e. empty search string will give all time zones. (optional)</param>
        /// <param name="accessRightId">this parameter needs to be a array&lt;guid&gt; but it as a bug it currently only supports a single id.  (optional)</param>
        /// <param name="accessDomainId">domain where the accessrightid is located (optional)</param>
        /// <param name="accessRightType">this is the AccessRightType, can be care, entry, approved etc (optional, default to AllProfileTypes)</param>
        /// <param name="count">count relevant (optional)</param>
        /// <param name="orderby">OData order by. (optional)</param>
        /// <param name="select">OData expression for select. (optional)</param>
        /// <param name="skip">OData skip. (optional)</param>
        /// <param name="top">OData top. (optional)</param>
        /// <returns>ApiResponse of GetTimeZoneOutputWithTime</returns>
        ApiResponse<GetTimeZoneOutputWithTime> V10TimeZonesGetWithHttpInfo(string expand = null, string filter = null, string searchString = null, string accessRightId = null, string accessDomainId = null, AccessRightType1 accessRightType = AccessRightType1.AllProfileTypes, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Get time zones..
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="expand">OData expression for expand. (optional)</param>
        /// <param name="filter">OData expression for filter. (optional)</param>
        /// <param name="searchString">SearchString to use when searching for time zones. I.e. empty search string will give all time zones. (optional)</param>
        /// <param name="accessRightId">this parameter needs to be a array&lt;guid&gt; but it as a bug it currently only supports a single id.  (optional)</param>
        /// <param name="accessDomainId">domain where the accessrightid is located (optional)</param>
        /// <param name="accessRightType">this is the AccessRightType, can be care, entry, approved etc (optional, default to AllProfileTypes)</param>
        /// <param name="count">count relevant (optional)</param>
        /// <param name="orderby">OData order by. (optional)</param>
        /// <param name="select">OData expression for select. (optional)</param>
        /// <param name="skip">OData skip. (optional)</param>
        /// <param name="top">OData top. (optional)</param>
        /// <returns>Task of GetTimeZoneOutputWithTime</returns>
        System.Threading.Tasks.Task<GetTimeZoneOutputWithTime> V10TimeZonesGetAsync(string expand = null, string filter = null, string searchString = null, string accessRightId = null, string accessDomainId = null, AccessRightType1 accessRightType = AccessRightType1.AllProfileTypes, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <summary>
        /// Get time zones..
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="expand">OData expression for expand. (optional)</param>
        /// <param name="filter">OData expression for filter. (optional)</param>
        /// <param name="searchString">SearchString to use when searching for time zones. I.e. empty search string will give all time zones. (optional)</param>
        /// <param name="accessRightId">this parameter needs to be a array&lt;guid&gt; but it as a bug it currently only supports a single id.  (optional)</param>
        /// <param name="accessDomainId">domain where the accessrightid is located (optional)</param>
        /// <param name="accessRightType">this is the AccessRightType, can be care, entry, approved etc (optional, default to AllProfileTypes)</param>
        /// <param name="count">count relevant (optional)</param>
        /// <param name="orderby">OData order by. (optional)</param>
        /// <param name="select">OData expression for select. (optional)</param>
        /// <param name="skip">OData skip. (optional)</param>
        /// <param name="top">OData top. (optional)</param>
        /// <returns>Task of ApiResponse (GetTimeZoneOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetTimeZoneOutputWithTime>> V10TimeZonesGetAsyncWithHttpInfo(string expand = null, string filter = null, string searchString = null, string accessRightId = null, string accessDomainId = null, AccessRightType1 accessRightType = AccessRightType1.AllProfileTypes, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        #endregion Asynchronous Operations
    }
}
