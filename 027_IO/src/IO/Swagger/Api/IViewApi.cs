using System;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IViewApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Creates a view.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>CreateViewOutputWithTime</returns>
        CreateViewOutputWithTime V10ViewsCreatePost(CreateViewInput body);

        /// <summary>
        /// Creates a view.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>ApiResponse of CreateViewOutputWithTime</returns>
        ApiResponse<CreateViewOutputWithTime> V10ViewsCreatePostWithHttpInfo(CreateViewInput body);
        /// <summary>
        /// Gets all views the user has authorized for this application and type.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="application">Application type (use the Application Constants Enum)</param>
        /// <param name="type">View type (use the ViewType Enum, might need to convert this into an int)</param>
        /// <returns>GetAuthorisedViewsWithTime</returns>
        GetAuthorisedViewsWithTime V10ViewsGet(string application, string type);

        /// <summary>
        /// Gets all views the user has authorized for this application and type.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="application">Application type (use the Application Constants Enum)</param>
        /// <param name="type">View type (use the ViewType Enum, might need to convert this into an int)</param>
        /// <returns>ApiResponse of GetAuthorisedViewsWithTime</returns>
        ApiResponse<GetAuthorisedViewsWithTime> V10ViewsGetWithHttpInfo(string application, string type);
        /// <summary>
        /// Deletes a view.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="viewId"></param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10ViewsViewIdDeletePost(string viewId);

        /// <summary>
        /// Deletes a view.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="viewId"></param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10ViewsViewIdDeletePostWithHttpInfo(string viewId);
        /// <summary>
        /// Updates a view.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="viewId"></param>
        /// <returns>CreateViewOutputWithTime</returns>
        CreateViewOutputWithTime V10ViewsViewIdUpdatePost(UpdateViewInput body, string viewId);

        /// <summary>
        /// Updates a view.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="viewId"></param>
        /// <returns>ApiResponse of CreateViewOutputWithTime</returns>
        ApiResponse<CreateViewOutputWithTime> V10ViewsViewIdUpdatePostWithHttpInfo(UpdateViewInput body, string viewId);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Creates a view.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of CreateViewOutputWithTime</returns>
        System.Threading.Tasks.Task<CreateViewOutputWithTime> V10ViewsCreatePostAsync(CreateViewInput body);

        /// <summary>
        /// Creates a view.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (CreateViewOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<CreateViewOutputWithTime>> V10ViewsCreatePostAsyncWithHttpInfo(CreateViewInput body);
        /// <summary>
        /// Gets all views the user has authorized for this application and type.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="application">Application type (use the Application Constants Enum)</param>
        /// <param name="type">View type (use the ViewType Enum, might need to convert this into an int)</param>
        /// <returns>Task of GetAuthorisedViewsWithTime</returns>
        System.Threading.Tasks.Task<GetAuthorisedViewsWithTime> V10ViewsGetAsync(string application, string type);

        /// <summary>
        /// Gets all views the user has authorized for this application and type.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="application">Application type (use the Application Constants Enum)</param>
        /// <param name="type">View type (use the ViewType Enum, might need to convert this into an int)</param>
        /// <returns>Task of ApiResponse (GetAuthorisedViewsWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetAuthorisedViewsWithTime>> V10ViewsGetAsyncWithHttpInfo(string application, string type);
        /// <summary>
        /// Deletes a view.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="viewId"></param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10ViewsViewIdDeletePostAsync(string viewId);

        /// <summary>
        /// Deletes a view.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="viewId"></param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10ViewsViewIdDeletePostAsyncWithHttpInfo(string viewId);
        /// <summary>
        /// Updates a view.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="viewId"></param>
        /// <returns>Task of CreateViewOutputWithTime</returns>
        System.Threading.Tasks.Task<CreateViewOutputWithTime> V10ViewsViewIdUpdatePostAsync(UpdateViewInput body, string viewId);

        /// <summary>
        /// Updates a view.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="viewId"></param>
        /// <returns>Task of ApiResponse (CreateViewOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<CreateViewOutputWithTime>> V10ViewsViewIdUpdatePostAsyncWithHttpInfo(UpdateViewInput body, string viewId);
        #endregion Asynchronous Operations
    }
}
