using IO.Swagger.Client;
using System.Threading.Tasks;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    public interface ILoginApi : IApiAccessor
    {
    
    #region Synchronous Operations
        /// <param name="body"></param>
        /// <returns>CreateLoginOutput</returns>
        CreateLoginOutput V10LoginsCreatePost (CreateLoginInput body);

        /// <param name="body"></param>
        /// <returns>ApiResponse of CreateLoginOutput</returns>
        ApiResponse<CreateLoginOutput> V10LoginsCreatePostWithHttpInfo (CreateLoginInput body);
        /// <param name="includedPermissions">optional</param>
        /// <returns>CurrentUserInfoOutputWithTime</returns>
        CurrentUserInfoOutputWithTime V10LoginsCurrentUserInfoGet (bool? includedPermissions = null);

        /// <param name="includedPermissions">optional</param>
        /// <returns>ApiResponse of CurrentUserInfoOutputWithTime</returns>
        ApiResponse<CurrentUserInfoOutputWithTime> V10LoginsCurrentUserInfoGetWithHttpInfo (bool? includedPermissions = null);
        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <param name="includeSystemLogins">optional</param>
        /// <param name="loginType">optional</param>
        /// <returns>GetLoginsOutput</returns>
        GetLoginsOutput V10LoginsGet (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null, bool? includeSystemLogins = null, string loginType = null);

        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <param name="includeSystemLogins">optional</param>
        /// <param name="loginType">optional</param>
        /// <returns>ApiResponse of GetLoginsOutput</returns>
        ApiResponse<GetLoginsOutput> V10LoginsGetWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null, bool? includeSystemLogins = null, string loginType = null);
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10LoginsKeepMyLoginAlivePost ();

        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10LoginsKeepMyLoginAlivePostWithHttpInfo ();
        /// <param name="loginId"></param>
        /// <param name="roleId"></param>
        /// <param name="ignoreBlacklist">optional</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10LoginsLoginIdAssignRoleRoleIdPost (string loginId, string roleId, bool? ignoreBlacklist = null);

        /// <param name="loginId"></param>
        /// <param name="roleId"></param>
        /// <param name="ignoreBlacklist">optional</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10LoginsLoginIdAssignRoleRoleIdPostWithHttpInfo (string loginId, string roleId, bool? ignoreBlacklist = null);
        /// <param name="loginId"></param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10LoginsLoginIdDeletePost (string loginId);

        /// <param name="loginId"></param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10LoginsLoginIdDeletePostWithHttpInfo (string loginId);
        /// <param name="loginId"></param>
        /// <param name="roleId"></param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10LoginsLoginIdUnassignRoleRoleIdPost (string loginId, string roleId);

        /// <param name="loginId"></param>
        /// <param name="roleId"></param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10LoginsLoginIdUnassignRoleRoleIdPostWithHttpInfo (string loginId, string roleId);
        /// <param name="body"></param>
        /// <param name="loginId"></param>
        /// <returns>UpdateLoginOutput</returns>
        UpdateLoginOutput V10LoginsLoginIdUpdatePost (UpdateLoginInput body, string loginId);

        /// <param name="body"></param>
        /// <param name="loginId"></param>
        /// <returns>ApiResponse of UpdateLoginOutput</returns>
        ApiResponse<UpdateLoginOutput> V10LoginsLoginIdUpdatePostWithHttpInfo (UpdateLoginInput body, string loginId);
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10LoginsLogoutMyselfPost ();

        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10LoginsLogoutMyselfPostWithHttpInfo ();
        /// <param name="body"></param>
        /// <returns>SetPasswordOutput</returns>
        SetPasswordOutput V10LoginsSetpasswordPost (SetPasswordInput body);

        /// <param name="body"></param>
        /// <returns>ApiResponse of SetPasswordOutput</returns>
        ApiResponse<SetPasswordOutput> V10LoginsSetpasswordPostWithHttpInfo (SetPasswordInput body);
        /// <param name="authorisations">optional</param>
        /// <returns>TenantsOfSsoLoginOutputWithTime</returns>
        TenantsOfSsoLoginOutputWithTime V10LoginsTenantsOfSsoLoginGet (System.Collections.Generic.List<string> authorisations = null);

        /// <param name="authorisations">optional</param>
        /// <returns>ApiResponse of TenantsOfSsoLoginOutputWithTime</returns>
        ApiResponse<TenantsOfSsoLoginOutputWithTime> V10LoginsTenantsOfSsoLoginGetWithHttpInfo (System.Collections.Generic.List<string> authorisations = null);
        #endregion Synchronous Operations

        #region Asynchronous Operations
        /// <param name="body"></param>
        /// <returns>Task of CreateLoginOutput</returns>
        System.Threading.Tasks.Task<CreateLoginOutput> V10LoginsCreatePostAsync (CreateLoginInput body);

        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (CreateLoginOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<CreateLoginOutput>> V10LoginsCreatePostAsyncWithHttpInfo (CreateLoginInput body);
        /// <param name="includedPermissions">optional</param>
        /// <returns>Task of CurrentUserInfoOutputWithTime</returns>
        System.Threading.Tasks.Task<CurrentUserInfoOutputWithTime> V10LoginsCurrentUserInfoGetAsync (bool? includedPermissions = null);

        /// <param name="includedPermissions">optional</param>
        /// <returns>Task of ApiResponse (CurrentUserInfoOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<CurrentUserInfoOutputWithTime>> V10LoginsCurrentUserInfoGetAsyncWithHttpInfo (bool? includedPermissions = null);
        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <param name="includeSystemLogins">optional</param>
        /// <param name="loginType">optional</param>
        /// <returns>Task of GetLoginsOutput</returns>
        System.Threading.Tasks.Task<GetLoginsOutput> V10LoginsGetAsync (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null, bool? includeSystemLogins = null, string loginType = null);

        /// <param name="expand">optional</param>
        /// <param name="filter">optional</param>
        /// <param name="searchString">optional</param>
        /// <param name="count">optional</param>
        /// <param name="orderby">optional</param>
        /// <param name="select">optional</param>
        /// <param name="skip">optional</param>
        /// <param name="top">optional</param>
        /// <param name="includeSystemLogins">optional</param>
        /// <param name="loginType">optional</param>
        /// <returns>Task of ApiResponse (GetLoginsOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetLoginsOutput>> V10LoginsGetAsyncWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null, bool? includeSystemLogins = null, string loginType = null);
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10LoginsKeepMyLoginAlivePostAsync ();

        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10LoginsKeepMyLoginAlivePostAsyncWithHttpInfo ();
        /// <param name="loginId"></param>
        /// <param name="roleId"></param>
        /// <param name="ignoreBlacklist">optional</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10LoginsLoginIdAssignRoleRoleIdPostAsync (string loginId, string roleId, bool? ignoreBlacklist = null);

        /// <param name="loginId"></param>
        /// <param name="roleId"></param>
        /// <param name="ignoreBlacklist">optional</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10LoginsLoginIdAssignRoleRoleIdPostAsyncWithHttpInfo (string loginId, string roleId, bool? ignoreBlacklist = null);
        /// <param name="loginId"></param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10LoginsLoginIdDeletePostAsync (string loginId);

        /// <param name="loginId"></param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10LoginsLoginIdDeletePostAsyncWithHttpInfo (string loginId);
        /// <param name="loginId"></param>
        /// <param name="roleId"></param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10LoginsLoginIdUnassignRoleRoleIdPostAsync (string loginId, string roleId);

        /// <param name="loginId"></param>
        /// <param name="roleId"></param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10LoginsLoginIdUnassignRoleRoleIdPostAsyncWithHttpInfo (string loginId, string roleId);
        /// <param name="body"></param>
        /// <param name="loginId"></param>
        /// <returns>Task of UpdateLoginOutput</returns>
        System.Threading.Tasks.Task<UpdateLoginOutput> V10LoginsLoginIdUpdatePostAsync (UpdateLoginInput body, string loginId);

        /// <param name="body"></param>
        /// <param name="loginId"></param>
        /// <returns>Task of ApiResponse (UpdateLoginOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<UpdateLoginOutput>> V10LoginsLoginIdUpdatePostAsyncWithHttpInfo (UpdateLoginInput body, string loginId);
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10LoginsLogoutMyselfPostAsync ();

        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10LoginsLogoutMyselfPostAsyncWithHttpInfo ();
        /// <param name="body"></param>
        /// <returns>Task of SetPasswordOutput</returns>
        System.Threading.Tasks.Task<SetPasswordOutput> V10LoginsSetpasswordPostAsync (SetPasswordInput body);

        /// <param name="body"></param>
        /// <returns>Task of ApiResponse (SetPasswordOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<SetPasswordOutput>> V10LoginsSetpasswordPostAsyncWithHttpInfo (SetPasswordInput body);
        /// <param name="authorisations">optional</param>
        /// <returns>Task of TenantsOfSsoLoginOutputWithTime</returns>
        System.Threading.Tasks.Task<TenantsOfSsoLoginOutputWithTime> V10LoginsTenantsOfSsoLoginGetAsync (System.Collections.Generic.List<string> authorisations = null);

        /// <param name="authorisations">optional</param>
        /// <returns>Task of ApiResponse (TenantsOfSsoLoginOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<TenantsOfSsoLoginOutputWithTime>> V10LoginsTenantsOfSsoLoginGetAsyncWithHttpInfo (System.Collections.Generic.List<string> authorisations = null);
        #endregion Asynchronous Operations
    }
}
