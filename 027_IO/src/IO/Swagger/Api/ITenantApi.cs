using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ITenantApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Gets tenants.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>GetTenantsOutputWithTime</returns>
        GetTenantsOutputWithTime V10TenantsGet();

        /// <summary>
        /// Gets tenants.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of GetTenantsOutputWithTime</returns>
        ApiResponse<GetTenantsOutputWithTime> V10TenantsGetWithHttpInfo();
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Gets tenants.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of GetTenantsOutputWithTime</returns>
        System.Threading.Tasks.Task<GetTenantsOutputWithTime> V10TenantsGetAsync();

        /// <summary>
        /// Gets tenants.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (GetTenantsOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetTenantsOutputWithTime>> V10TenantsGetAsyncWithHttpInfo();
        #endregion Asynchronous Operations
    }
}
