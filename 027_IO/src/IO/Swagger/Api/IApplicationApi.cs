using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Both endpoints take no arguments and return the same response type. They differ only in
    /// which set of applications is listed.
    /// </summary>
    public interface IApplicationApi : IO.Swagger.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Client all applications endpoint
        /// </summary>
        /// <remarks>Client all applications endpoint</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>GenericResponseOfGetClientApplicationOutput</returns>
        GenericResponseOfGetClientApplicationOutput V10ApplicationAllapplicationsGet ();

        /// <summary>
        /// Client all applications endpoint
        /// </summary>
        /// <remarks>Client all applications endpoint</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of GenericResponseOfGetClientApplicationOutput</returns>
        ApiResponse<GenericResponseOfGetClientApplicationOutput> V10ApplicationAllapplicationsGetWithHttpInfo ();
        /// <summary>
        /// Client applications endpoint
        /// </summary>
        /// <remarks>Client applications endpoint</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>GenericResponseOfGetClientApplicationOutput</returns>
        GenericResponseOfGetClientApplicationOutput V10ApplicationWebapplicationsGet ();

        /// <summary>
        /// Client applications endpoint
        /// </summary>
        /// <remarks>Client applications endpoint</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of GenericResponseOfGetClientApplicationOutput</returns>
        ApiResponse<GenericResponseOfGetClientApplicationOutput> V10ApplicationWebapplicationsGetWithHttpInfo ();
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Client all applications endpoint
        /// </summary>
        /// <remarks>Client all applications endpoint</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of GenericResponseOfGetClientApplicationOutput</returns>
        System.Threading.Tasks.Task<GenericResponseOfGetClientApplicationOutput> V10ApplicationAllapplicationsGetAsync ();

        /// <summary>
        /// Client all applications endpoint
        /// </summary>
        /// <remarks>Client all applications endpoint</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (GenericResponseOfGetClientApplicationOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<GenericResponseOfGetClientApplicationOutput>> V10ApplicationAllapplicationsGetAsyncWithHttpInfo ();
        /// <summary>
        /// Client applications endpoint
        /// </summary>
        /// <remarks>Client applications endpoint</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of GenericResponseOfGetClientApplicationOutput</returns>
        System.Threading.Tasks.Task<GenericResponseOfGetClientApplicationOutput> V10ApplicationWebapplicationsGetAsync ();

        /// <summary>
        /// Client applications endpoint
        /// </summary>
        /// <remarks>Client applications endpoint</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (GenericResponseOfGetClientApplicationOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<GenericResponseOfGetClientApplicationOutput>> V10ApplicationWebapplicationsGetAsyncWithHttpInfo ();
        #endregion Asynchronous Operations
    }
}
