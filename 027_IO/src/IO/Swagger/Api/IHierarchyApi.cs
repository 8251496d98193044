using IO.Swagger.Client;
using System.Threading.Tasks;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    public interface IHierarchyApi : IApiAccessor
    {
    
    #region Synchronous Operations
        /// <param name="body"></param>
        /// <returns>HierarchyIdOutputWithTime</returns>
        HierarchyIdOutputWithTime V10HierarchiesCreatePost (CreateHierarchyInput body);

        /// <param name="body"></param>
        /// <returns>ApiResponse of HierarchyIdOutputWithTime</returns>
        ApiResponse<HierarchyIdOutputWithTime> V10HierarchiesCreatePostWithHttpInfo (CreateHierarchyInput body);
        /// <param name="hierarchyType">optional</param>
        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>GetHierarchyOutputWithTime</returns>
        GetHierarchyOutputWithTime V10HierarchiesGet (string hierarchyType = null, string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <param name="hierarchyType">optional</param>
        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>ApiResponse of GetHierarchyOutputWithTime</returns>
        ApiResponse<GetHierarchyOutputWithTime> V10HierarchiesGetWithHttpInfo (string hierarchyType = null, string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        /// <param name="body"></param>
        /// <param name="hierarchyId"></param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10HierarchiesHierarchyIdBlockPost (BlockHierarchyInput body, string hierarchyId);

        /// <param name="body"></param>
        /// <param name="hierarchyId"></param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10HierarchiesHierarchyIdBlockPostWithHttpInfo (BlockHierarchyInput body, string hierarchyId);
        /// <param name="hierarchyId"></param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10HierarchiesHierarchyIdDeletePost (string hierarchyId);

        /// <param name="hierarchyId"></param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10HierarchiesHierarchyIdDeletePostWithHttpInfo (string hierarchyId);
        /// <param name="body"></param>
        /// <param name="hierarchyId"></param>
        /// <param name="unblockAllEmployees">optional</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10HierarchiesHierarchyIdUnblockPost (UnblockHierarchyInput body, string hierarchyId, bool? unblockAllEmployees = null);

        /// <param name="body"></param>
        /// <param name="hierarchyId"></param>
        /// <param name="unblockAllEmployees">optional</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10HierarchiesHierarchyIdUnblockPostWithHttpInfo (UnblockHierarchyInput body, string hierarchyId, bool? unblockAllEmployees = null);
        /// <param name="body"></param>
        /// <param name="hierarchyId"></param>
        /// <returns>HierarchyIdOutputWithTime</returns>
        HierarchyIdOutputWithTime V10HierarchiesHierarchyIdUpdatePost (UpdateHierarchyInput body, string hierarchyId);

        /// <param name="body"></param>
        /// <param name="hierarchyId"></param>
        /// <returns>ApiResponse of HierarchyIdOutputWithTime</returns>
        ApiResponse<HierarchyIdOutputWithTime> V10HierarchiesHierarchyIdUpdatePostWithHttpInfo (UpdateHierarchyInput body, string hierarchyId);
        #endregion Synchronous Operations

        #region Asynchronous Operations
        /// <param name="body"></param>
        /// <returns>Task of HierarchyIdOutputWithTime</returns>
        System.Threading.Tasks.Task<HierarchyIdOutputWithTime> V10HierarchiesCreatePostAsync (CreateHierarchyInput body);

        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (HierarchyIdOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<HierarchyIdOutputWithTime>> V10HierarchiesCreatePostAsyncWithHttpInfo (CreateHierarchyInput body);
        /// <param name="hierarchyType">optional</param>
        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>Task of GetHierarchyOutputWithTime</returns>
        System.Threading.Tasks.Task<GetHierarchyOutputWithTime> V10HierarchiesGetAsync (string hierarchyType = null, string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <param name="hierarchyType">optional</param>
        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <returns>Task of ApiResponse (GetHierarchyOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetHierarchyOutputWithTime>> V10HierarchiesGetAsyncWithHttpInfo (string hierarchyType = null, string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        /// <param name="body"></param>
        /// <param name="hierarchyId"></param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10HierarchiesHierarchyIdBlockPostAsync (BlockHierarchyInput body, string hierarchyId);

        /// <param name="body"></param>
        /// <param name="hierarchyId"></param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10HierarchiesHierarchyIdBlockPostAsyncWithHttpInfo (BlockHierarchyInput body, string hierarchyId);
        /// <param name="hierarchyId"></param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10HierarchiesHierarchyIdDeletePostAsync (string hierarchyId);

        /// <param name="hierarchyId"></param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10HierarchiesHierarchyIdDeletePostAsyncWithHttpInfo (string hierarchyId);
        /// <param name="body"></param>
        /// <param name="hierarchyId"></param>
        /// <param name="unblockAllEmployees">optional</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10HierarchiesHierarchyIdUnblockPostAsync (UnblockHierarchyInput body, string hierarchyId, bool? unblockAllEmployees = null);

        /// <param name="body"></param>
        /// <param name="hierarchyId"></param>
        /// <param name="unblockAllEmployees">optional</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10HierarchiesHierarchyIdUnblockPostAsyncWithHttpInfo (UnblockHierarchyInput body, string hierarchyId, bool? unblockAllEmployees = null);
        /// <param name="body"></param>
        /// <param name="hierarchyId"></param>
        /// <returns>Task of HierarchyIdOutputWithTime</returns>
        System.Threading.Tasks.Task<HierarchyIdOutputWithTime> V10HierarchiesHierarchyIdUpdatePostAsync (UpdateHierarchyInput body, string hierarchyId);

        /// <param name="body"></param>
        /// <param name="hierarchyId"></param>
        /// <returns>Task of ApiResponse (HierarchyIdOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<HierarchyIdOutputWithTime>> V10HierarchiesHierarchyIdUpdatePostAsyncWithHttpInfo (UpdateHierarchyInput body, string hierarchyId);
        #endregion Asynchronous Operations
    }
}
