using IO.Swagger.Client;
using System.Threading.Tasks;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Contract for listing languages. It exposes only a query, through the shared optional
    /// parameters expand, filter, searchString, count, orderby, select, skip and top. Each of these
    /// defaults to null, and a null value is left out of the request rather than sent empty. An
    /// empty result is a valid outcome, not an error, so callers should handle a list with no
    /// entries without treating it as a failure.
    /// </summary>
    public interface ILanguageApi : IApiAccessor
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
        /// <returns>GetLanguageOutputWithTime</returns>
        GetLanguageOutputWithTime V10LanguagesGet (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>ApiResponse of GetLanguageOutputWithTime</returns>
        ApiResponse<GetLanguageOutputWithTime> V10LanguagesGetWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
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
        /// <returns>Task of GetLanguageOutputWithTime</returns>
        System.Threading.Tasks.Task<GetLanguageOutputWithTime> V10LanguagesGetAsync (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>Task of ApiResponse (GetLanguageOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetLanguageOutputWithTime>> V10LanguagesGetAsyncWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        #endregion Asynchronous Operations
    }
}
