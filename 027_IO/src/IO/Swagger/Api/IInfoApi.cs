/*
 * Declares a client contract for two parameterless read calls, one for about information and one
 * for licence information, both typed as GenericResponseOfGetInformationOutput. Each call comes in
 * four forms: a blocking one returning the payload, a blocking one wrapping it in ApiResponse, and
 * Task-returning versions of both.
 */
using IO.Swagger.Client;
using System.Threading.Tasks;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Extends IApiAccessor, so an implementer must also provide that interface's members alongside
    /// these eight methods. The WithHttpInfo variants differ only in returning ApiResponse rather
    /// than the bare payload, so use them when the caller needs that wrapper instead of just the
    /// body.
    /// </summary>
    public interface IInfoApi : IApiAccessor
    {
    
    #region Synchronous Operations
        /// <returns>GenericResponseOfGetInformationOutput</returns>
        GenericResponseOfGetInformationOutput V10InfoAboutGet ();

        /// <returns>ApiResponse of GenericResponseOfGetInformationOutput</returns>
        ApiResponse<GenericResponseOfGetInformationOutput> V10InfoAboutGetWithHttpInfo ();
        /// <returns>GenericResponseOfGetInformationOutput</returns>
        GenericResponseOfGetInformationOutput V10InfoLicenceGet ();

        /// <returns>ApiResponse of GenericResponseOfGetInformationOutput</returns>
        ApiResponse<GenericResponseOfGetInformationOutput> V10InfoLicenceGetWithHttpInfo ();
        #endregion Synchronous Operations

        #region Asynchronous Operations
        /// <returns>Task of GenericResponseOfGetInformationOutput</returns>
        System.Threading.Tasks.Task<GenericResponseOfGetInformationOutput> V10InfoAboutGetAsync ();

        /// <returns>Task of ApiResponse (GenericResponseOfGetInformationOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<GenericResponseOfGetInformationOutput>> V10InfoAboutGetAsyncWithHttpInfo ();
        /// <returns>Task of GenericResponseOfGetInformationOutput</returns>
        System.Threading.Tasks.Task<GenericResponseOfGetInformationOutput> V10InfoLicenceGetAsync ();

        /// <returns>Task of ApiResponse (GenericResponseOfGetInformationOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<GenericResponseOfGetInformationOutput>> V10InfoLicenceGetAsyncWithHttpInfo ();
        #endregion Asynchronous Operations
    }
}
