using IO.Swagger.Client;
using System.Threading.Tasks;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    public interface ILocationApi : IApiAccessor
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
        /// <returns>GetOdataLocationAuthorisationsOutputWithTime</returns>
        GetOdataLocationAuthorisationsOutputWithTime V10AuthorisedLocationsGet (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>ApiResponse of GetOdataLocationAuthorisationsOutputWithTime</returns>
        ApiResponse<GetOdataLocationAuthorisationsOutputWithTime> V10AuthorisedLocationsGetWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        /// <param name="loginId"></param>
        /// <returns>GetLocationAuthorisationsOutputWithTime</returns>
        GetLocationAuthorisationsOutputWithTime V10LocationAuthorisationsLoginIdGet (string loginId);

        /// <param name="loginId"></param>
        /// <returns>ApiResponse of GetLocationAuthorisationsOutputWithTime</returns>
        ApiResponse<GetLocationAuthorisationsOutputWithTime> V10LocationAuthorisationsLoginIdGetWithHttpInfo (string loginId);
        /// <param name="body"></param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10LocationAuthorisationsUpdatePost (UpdateLocationAuthorisationInput body);

        /// <param name="body"></param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10LocationAuthorisationsUpdatePostWithHttpInfo (UpdateLocationAuthorisationInput body);
        /// <param name="body"></param>
        /// <returns>CreateLocationOutput</returns>
        CreateLocationOutput V10LocationsCreatePost (CreateLocationInput body);

        /// <param name="body"></param>
        /// <returns>ApiResponse of CreateLocationOutput</returns>
        ApiResponse<CreateLocationOutput> V10LocationsCreatePostWithHttpInfo (CreateLocationInput body);
        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>GetLocationsOutputWithTime</returns>
        GetLocationsOutputWithTime V10LocationsGet (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>ApiResponse of GetLocationsOutputWithTime</returns>
        ApiResponse<GetLocationsOutputWithTime> V10LocationsGetWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        /// <param name="locationId"></param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10LocationsLocationIdDeletePost (string locationId);

        /// <param name="locationId"></param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10LocationsLocationIdDeletePostWithHttpInfo (string locationId);
        /// <param name="body"></param>
        /// <param name="locationId"></param>
        /// <returns>UpdateLocationOutput</returns>
        UpdateLocationOutput V10LocationsLocationIdUpdatePost (UpdateLocationInput body, string locationId);

        /// <param name="body"></param>
        /// <param name="locationId"></param>
        /// <returns>ApiResponse of UpdateLocationOutput</returns>
        ApiResponse<UpdateLocationOutput> V10LocationsLocationIdUpdatePostWithHttpInfo (UpdateLocationInput body, string locationId);
        /// <param name="body"></param>
        /// <returns>CreateWorkstationOutput</returns>
        CreateWorkstationOutput V10WorkstationsCreatePost (CreateWorkstationInput body);

        /// <param name="body"></param>
        /// <returns>ApiResponse of CreateWorkstationOutput</returns>
        ApiResponse<CreateWorkstationOutput> V10WorkstationsCreatePostWithHttpInfo (CreateWorkstationInput body);
        /// <param name="workstationId"></param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10WorkstationsWorkstationIdDeletePost (string workstationId);

        /// <param name="workstationId"></param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10WorkstationsWorkstationIdDeletePostWithHttpInfo (string workstationId);
        /// <param name="body"></param>
        /// <param name="workstationId"></param>
        /// <returns>UpdateWorkstationOutput</returns>
        UpdateWorkstationOutput V10WorkstationsWorkstationIdUpdatePost (UpdateWorkstationInput body, string workstationId);

        /// <param name="body"></param>
        /// <param name="workstationId"></param>
        /// <returns>ApiResponse of UpdateWorkstationOutput</returns>
        ApiResponse<UpdateWorkstationOutput> V10WorkstationsWorkstationIdUpdatePostWithHttpInfo (UpdateWorkstationInput body, string workstationId);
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
        /// <returns>Task of GetOdataLocationAuthorisationsOutputWithTime</returns>
        System.Threading.Tasks.Task<GetOdataLocationAuthorisationsOutputWithTime> V10AuthorisedLocationsGetAsync (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>Task of ApiResponse (GetOdataLocationAuthorisationsOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetOdataLocationAuthorisationsOutputWithTime>> V10AuthorisedLocationsGetAsyncWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        /// <param name="loginId"></param>
        /// <returns>Task of GetLocationAuthorisationsOutputWithTime</returns>
        System.Threading.Tasks.Task<GetLocationAuthorisationsOutputWithTime> V10LocationAuthorisationsLoginIdGetAsync (string loginId);

        /// <param name="loginId"></param>
        /// <returns>Task of ApiResponse (GetLocationAuthorisationsOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetLocationAuthorisationsOutputWithTime>> V10LocationAuthorisationsLoginIdGetAsyncWithHttpInfo (string loginId);
        /// <param name="body"></param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10LocationAuthorisationsUpdatePostAsync (UpdateLocationAuthorisationInput body);

        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10LocationAuthorisationsUpdatePostAsyncWithHttpInfo (UpdateLocationAuthorisationInput body);
        /// <param name="body"></param>
        /// <returns>Task of CreateLocationOutput</returns>
        System.Threading.Tasks.Task<CreateLocationOutput> V10LocationsCreatePostAsync (CreateLocationInput body);

        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (CreateLocationOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<CreateLocationOutput>> V10LocationsCreatePostAsyncWithHttpInfo (CreateLocationInput body);
        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>Task of GetLocationsOutputWithTime</returns>
        System.Threading.Tasks.Task<GetLocationsOutputWithTime> V10LocationsGetAsync (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>Task of ApiResponse (GetLocationsOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetLocationsOutputWithTime>> V10LocationsGetAsyncWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        /// <param name="locationId"></param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10LocationsLocationIdDeletePostAsync (string locationId);

        /// <param name="locationId"></param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10LocationsLocationIdDeletePostAsyncWithHttpInfo (string locationId);
        /// <param name="body"></param>
        /// <param name="locationId"></param>
        /// <returns>Task of UpdateLocationOutput</returns>
        System.Threading.Tasks.Task<UpdateLocationOutput> V10LocationsLocationIdUpdatePostAsync (UpdateLocationInput body, string locationId);

        /// <param name="body"></param>
        /// <param name="locationId"></param>
        /// <returns>Task of ApiResponse (UpdateLocationOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<UpdateLocationOutput>> V10LocationsLocationIdUpdatePostAsyncWithHttpInfo (UpdateLocationInput body, string locationId);
        /// <param name="body"></param>
        /// <returns>Task of CreateWorkstationOutput</returns>
        System.Threading.Tasks.Task<CreateWorkstationOutput> V10WorkstationsCreatePostAsync (CreateWorkstationInput body);

        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (CreateWorkstationOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<CreateWorkstationOutput>> V10WorkstationsCreatePostAsyncWithHttpInfo (CreateWorkstationInput body);
        /// <param name="workstationId"></param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10WorkstationsWorkstationIdDeletePostAsync (string workstationId);

        /// <param name="workstationId"></param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10WorkstationsWorkstationIdDeletePostAsyncWithHttpInfo (string workstationId);
        /// <param name="body"></param>
        /// <param name="workstationId"></param>
        /// <returns>Task of UpdateWorkstationOutput</returns>
        System.Threading.Tasks.Task<UpdateWorkstationOutput> V10WorkstationsWorkstationIdUpdatePostAsync (UpdateWorkstationInput body, string workstationId);

        /// <param name="body"></param>
        /// <param name="workstationId"></param>
        /// <returns>Task of ApiResponse (UpdateWorkstationOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<UpdateWorkstationOutput>> V10WorkstationsWorkstationIdUpdatePostAsyncWithHttpInfo (UpdateWorkstationInput body, string workstationId);
        #endregion Asynchronous Operations
    }
}
