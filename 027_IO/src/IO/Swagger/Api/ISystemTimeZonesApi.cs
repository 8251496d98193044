using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ISystemTimeZonesApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Gets all timezones defined in the system. Each timezone includes all of its local rules for transitions and offsets.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>GetSystemTimeZonesOutputWithTime</returns>
        GetSystemTimeZonesOutputWithTime V10SystemTimeZonesGet();

        /// <summary>
        /// Gets all timezones defined in the system. Each timezone includes all of its local rules for transitions and offsets.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of GetSystemTimeZonesOutputWithTime</returns>
        ApiResponse<GetSystemTimeZonesOutputWithTime> V10SystemTimeZonesGetWithHttpInfo();
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Gets all timezones defined in the system. Each timezone includes all of its local rules for transitions and offsets.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of GetSystemTimeZonesOutputWithTime</returns>
        System.Threading.Tasks.Task<GetSystemTimeZonesOutputWithTime> V10SystemTimeZonesGetAsync();

        /// <summary>
        /// Gets all timezones defined in the system. Each timezone includes all of its local rules for transitions and offsets.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (GetSystemTimeZonesOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetSystemTimeZonesOutputWithTime>> V10SystemTimeZonesGetAsyncWithHttpInfo();
        #endregion Asynchronous Operations
    }
}
