using System;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Access domain, access-right assignment, access check, access-right detail and
    /// alarm-zone-switch calls. Each operation comes as a sync or async pair, with or without HTTP
    /// info. The WithHttpInfo variants return an ApiResponse wrapper around the same model.
    /// Optional nullable arguments left as null take the defaults stated in each parameter's doc.
    /// </summary>
    public interface IAccessRightApi : IO.Swagger.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Get Access Domains
        /// </summary>
        /// <remarks>Gets list of access domains</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="expand">(optional, default to null)</param>
        /// <param name="filter">(optional, default to null)</param>
        /// <param name="searchString">(optional, default to null)</param>
        /// <param name="count">(optional, default to false)</param>
        /// <param name="orderby">(optional, default to null)</param>
        /// <param name="select">(optional, default to null)</param>
        /// <param name="skip">(optional, default to null)</param>
        /// <param name="top">(optional, default to null)</param>
        /// <returns>GetAccessDomainsOutputWithTime</returns>
        GetAccessDomainsOutputWithTime V10AccessDomainsGet (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <summary>
        /// Get Access Domains
        /// </summary>
        /// <remarks>Gets list of access domains</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="expand">(optional, default to null)</param>
        /// <param name="filter">(optional, default to null)</param>
        /// <param name="searchString">(optional, default to null)</param>
        /// <param name="count">(optional, default to false)</param>
        /// <param name="orderby">(optional, default to null)</param>
        /// <param name="select">(optional, default to null)</param>
        /// <param name="skip">(optional, default to null)</param>
        /// <param name="top">(optional, default to null)</param>
        /// <returns>ApiResponse of GetAccessDomainsOutputWithTime</returns>
        ApiResponse<GetAccessDomainsOutputWithTime> V10AccessDomainsGetWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        /// <summary>
        /// Get Access Right Assignment
        /// </summary>
        /// <remarks>Gets list of access right for selected person</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">Person Id (optional, default to null)</param>
        /// <param name="expand">(optional, default to null)</param>
        /// <param name="filter">(optional, default to null)</param>
        /// <param name="searchString">(optional, default to null)</param>
        /// <param name="count">(optional, default to false)</param>
        /// <param name="orderby">(optional, default to null)</param>
        /// <param name="select">(optional, default to null)</param>
        /// <param name="skip">(optional, default to null)</param>
        /// <param name="top">(optional, default to null)</param>
        /// <returns>GetAccessRightAssignemntsOutputWithTime</returns>
        GetAccessRightAssignemntsOutputWithTime V10AccessRightAssignmentsGet (string personId = null, string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <summary>
        /// Get Access Right Assignment
        /// </summary>
        /// <remarks>Gets list of access right for selected person</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">Person Id (optional, default to null)</param>
        /// <param name="expand">(optional, default to null)</param>
        /// <param name="filter">(optional, default to null)</param>
        /// <param name="searchString">(optional, default to null)</param>
        /// <param name="count">(optional, default to false)</param>
        /// <param name="orderby">(optional, default to null)</param>
        /// <param name="select">(optional, default to null)</param>
        /// <param name="skip">(optional, default to null)</param>
        /// <param name="top">(optional, default to null)</param>
        /// <returns>ApiResponse of GetAccessRightAssignemntsOutputWithTime</returns>
        ApiResponse<GetAccessRightAssignemntsOutputWithTime> V10AccessRightAssignmentsGetWithHttpInfo (string personId = null, string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        /// <summary>
        /// Access check
        /// </summary>
        /// <remarks>Evaluates give access to person (or the current logged in user)</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">PersonId of the access grantee (optional, default to null)</param>
        /// <param name="accessRightId">AccessRightId being evaluated (optional, default to null)</param>
        /// <param name="dateTimeToCheckAccess">dateTimeToCheckAccess (optional, default to null)</param>
        /// <param name="includeAccessDecisionTree">option of including an ordered list of application of access rights. (optional, default to false)</param>
        /// <returns>AccessCheckOutputWithTime</returns>
        AccessCheckOutputWithTime V10AccessRightsAccessCheckGet (string personId = null, string accessRightId = null, DateTime? dateTimeToCheckAccess = null, bool? includeAccessDecisionTree = null);

        /// <summary>
        /// Access check
        /// </summary>
        /// <remarks>Evaluates give access to person (or the current logged in user)</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">PersonId of the access grantee (optional, default to null)</param>
        /// <param name="accessRightId">AccessRightId being evaluated (optional, default to null)</param>
        /// <param name="dateTimeToCheckAccess">dateTimeToCheckAccess (optional, default to null)</param>
        /// <param name="includeAccessDecisionTree">option of including an ordered list of application of access rights. (optional, default to false)</param>
        /// <returns>ApiResponse of AccessCheckOutputWithTime</returns>
        ApiResponse<AccessCheckOutputWithTime> V10AccessRightsAccessCheckGetWithHttpInfo (string personId = null, string accessRightId = null, DateTime? dateTimeToCheckAccess = null, bool? includeAccessDecisionTree = null);
        /// <summary>
        /// Gets access right details
        /// </summary>
        /// <remarks>Information about store id, storing time, full json on values</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="accessRightId">Access right id (optional, default to null)</param>
        /// <returns>GetAccessRightDetailsOutput</returns>
        GetAccessRightDetailsOutput V10AccessRightsAccessRightDetailsAccessRightIdGet (string accessRightId);

        /// <summary>
        /// Gets access right details
        /// </summary>
        /// <remarks>Information about store id, storing time, full json on values</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="accessRightId">Access right id (optional, default to null)</param>
        /// <returns>ApiResponse of GetAccessRightDetailsOutput</returns>
        ApiResponse<GetAccessRightDetailsOutput> V10AccessRightsAccessRightDetailsAccessRightIdGetWithHttpInfo (string accessRightId);
        /// <summary>
        /// Gets alarm zone switch
        /// </summary>
        /// <remarks>Gets alarm zone switch</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">Person ID (optional, default to null)</param>
        /// <returns>GetAlarmZoneSwitchOutput</returns>
        GetAlarmZoneSwitchOutput V10AccessRightsAlarmZoneSwitchesPersonIdGet (string personId);

        /// <summary>
        /// Gets alarm zone switch
        /// </summary>
        /// <remarks>Gets alarm zone switch</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">Person ID (optional, default to null)</param>
        /// <returns>ApiResponse of GetAlarmZoneSwitchOutput</returns>
        ApiResponse<GetAlarmZoneSwitchOutput> V10AccessRightsAlarmZoneSwitchesPersonIdGetWithHttpInfo (string personId);
        /// <summary>
        /// Updates alarm zone switch
        /// </summary>
        /// <remarks>Updates alarm zone switch</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">Input parameters</param>
        /// <param name="personId">Person ID (optional, default to null)</param>
        /// <param name="ignoreBlacklist">Ignore disabling blacklists of other activations (optional, default to false)</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10AccessRightsAlarmZoneSwitchesPersonIdUpdatePost (SetAlarmZoneSwitchInput body, string personId, bool? ignoreBlacklist = null);

        /// <summary>
        /// Updates alarm zone switch
        /// </summary>
        /// <remarks>Updates alarm zone switch</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">Input parameters</param>
        /// <param name="personId">Person ID (optional, default to null)</param>
        /// <param name="ignoreBlacklist">Ignore disabling blacklists of other activations (optional, default to false)</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10AccessRightsAlarmZoneSwitchesPersonIdUpdatePostWithHttpInfo (SetAlarmZoneSwitchInput body, string personId, bool? ignoreBlacklist = null);
        /// <summary>
        /// Get Access Right Assignment
        /// </summary>
        /// <remarks>Gets list of access right for selected person</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="expand">(optional, default to null)</param>
        /// <param name="filter">(optional, default to null)</param>
        /// <param name="searchString">(optional, default to null)</param>
        /// <param name="count">(optional, default to false)</param>
        /// <param name="orderby">(optional, default to null)</param>
        /// <param name="select">(optional, default to null)</param>
        /// <param name="skip">(optional, default to null)</param>
        /// <param name="top">(optional, default to null)</param>
        /// <returns>GetAccessRightsOutputWithTime</returns>
        GetAccessRightsOutputWithTime V10AccessRightsGet (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <summary>
        /// Get Access Right Assignment
        /// </summary>
        /// <remarks>Gets list of access right for selected person</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="expand">(optional, default to null)</param>
        /// <param name="filter">(optional, default to null)</param>
        /// <param name="searchString">(optional, default to null)</param>
        /// <param name="count">(optional, default to false)</param>
        /// <param name="orderby">(optional, default to null)</param>
        /// <param name="select">(optional, default to null)</param>
        /// <param name="skip">(optional, default to null)</param>
        /// <param name="top">(optional, default to null)</param>
        /// <returns>ApiResponse of GetAccessRightsOutputWithTime</returns>
        ApiResponse<GetAccessRightsOutputWithTime> V10AccessRightsGetWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Get Access Domains
        /// </summary>
        /// <remarks>Gets list of access domains</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="expand">(optional, default to null)</param>
        /// <param name="filter">(optional, default to null)</param>
        /// <param name="searchString">(optional, default to null)</param>
        /// <param name="count">(optional, default to false)</param>
        /// <param name="orderby">(optional, default to null)</param>
        /// <param name="select">(optional, default to null)</param>
        /// <param name="skip">(optional, default to null)</param>
        /// <param name="top">(optional, default to null)</param>
        /// <returns>Task of GetAccessDomainsOutputWithTime</returns>
        System.Threading.Tasks.Task<GetAccessDomainsOutputWithTime> V10AccessDomainsGetAsync (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <summary>
        /// Get Access Domains
        /// </summary>
        /// <remarks>Gets list of access domains</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="expand">(optional, default to null)</param>
        /// <param name="filter">(optional, default to null)</param>
        /// <param name="searchString">(optional, default to null)</param>
        /// <param name="count">(optional, default to false)</param>
        /// <param name="orderby">(optional, default to null)</param>
        /// <param name="select">(optional, default to null)</param>
        /// <param name="skip">(optional, default to null)</param>
        /// <param name="top">(optional, default to null)</param>
        /// <returns>Task of ApiResponse (GetAccessDomainsOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetAccessDomainsOutputWithTime>> V10AccessDomainsGetAsyncWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        /// <summary>
        /// Get Access Right Assignment
        /// </summary>
        /// <remarks>Gets list of access right for selected person</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">Person Id (optional, default to null)</param>
        /// <param name="expand">(optional, default to null)</param>
        /// <param name="filter">(optional, default to null)</param>
        /// <param name="searchString">(optional, default to null)</param>
        /// <param name="count">(optional, default to false)</param>
        /// <param name="orderby">(optional, default to null)</param>
        /// <param name="select">(optional, default to null)</param>
        /// <param name="skip">(optional, default to null)</param>
        /// <param name="top">(optional, default to null)</param>
        /// <returns>Task of GetAccessRightAssignemntsOutputWithTime</returns>
        System.Threading.Tasks.Task<GetAccessRightAssignemntsOutputWithTime> V10AccessRightAssignmentsGetAsync (string personId = null, string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <summary>
        /// Get Access Right Assignment
        /// </summary>
        /// <remarks>Gets list of access right for selected person</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">Person Id (optional, default to null)</param>
        /// <param name="expand">(optional, default to null)</param>
        /// <param name="filter">(optional, default to null)</param>
        /// <param name="searchString">(optional, default to null)</param>
        /// <param name="count">(optional, default to false)</param>
        /// <param name="orderby">(optional, default to null)</param>
        /// <param name="select">(optional, default to null)</param>
        /// <param name="skip">(optional, default to null)</param>
        /// <param name="top">(optional, default to null)</param>
        /// <returns>Task of ApiResponse (GetAccessRightAssignemntsOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetAccessRightAssignemntsOutputWithTime>> V10AccessRightAssignmentsGetAsyncWithHttpInfo (string personId = null, string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        /// <summary>
        /// Access check
        /// </summary>
        /// <remarks>Evaluates give access to person (or the current logged in user)</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">PersonId of the access grantee (optional, default to null)</param>
        /// <param name="accessRightId">AccessRightId being evaluated (optional, default to null)</param>
        /// <param name="dateTimeToCheckAccess">dateTimeToCheckAccess (optional, default to null)</param>
        /// <param name="includeAccessDecisionTree">option of including an ordered list of application of access rights. (optional, default to false)</param>
        /// <returns>Task of AccessCheckOutputWithTime</returns>
        System.Threading.Tasks.Task<AccessCheckOutputWithTime> V10AccessRightsAccessCheckGetAsync (string personId = null, string accessRightId = null, DateTime? dateTimeToCheckAccess = null, bool? includeAccessDecisionTree = null);

        /// <summary>
        /// Access check
        /// </summary>
        /// <remarks>Evaluates give access to person (or the current logged in user)</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">PersonId of the access grantee (optional, default to null)</param>
        /// <param name="accessRightId">AccessRightId being evaluated (optional, default to null)</param>
        /// <param name="dateTimeToCheckAccess">dateTimeToCheckAccess (optional, default to null)</param>
        /// <param name="includeAccessDecisionTree">option of including an ordered list of application of access rights. (optional, default to false)</param>
        /// <returns>Task of ApiResponse (AccessCheckOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<AccessCheckOutputWithTime>> V10AccessRightsAccessCheckGetAsyncWithHttpInfo (string personId = null, string accessRightId = null, DateTime? dateTimeToCheckAccess = null, bool? includeAccessDecisionTree = null);
        /// <summary>
        /// Gets access right details
        /// </summary>
        /// <remarks>Information about store id, storing time, full json on values</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="accessRightId">Access right id (optional, default to null)</param>
        /// <returns>Task of GetAccessRightDetailsOutput</returns>
        System.Threading.Tasks.Task<GetAccessRightDetailsOutput> V10AccessRightsAccessRightDetailsAccessRightIdGetAsync (string accessRightId);

        /// <summary>
        /// Gets access right details
        /// </summary>
        /// <remarks>Information about store id, storing time, full json on values</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="accessRightId">Access right id (optional, default to null)</param>
        /// <returns>Task of ApiResponse (GetAccessRightDetailsOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetAccessRightDetailsOutput>> V10AccessRightsAccessRightDetailsAccessRightIdGetAsyncWithHttpInfo (string accessRightId);
        /// <summary>
        /// Gets alarm zone switch
        /// </summary>
        /// <remarks>Gets alarm zone switch</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">Person ID (optional, default to null)</param>
        /// <returns>Task of GetAlarmZoneSwitchOutput</returns>
        System.Threading.Tasks.Task<GetAlarmZoneSwitchOutput> V10AccessRightsAlarmZoneSwitchesPersonIdGetAsync (string personId);

        /// <summary>
        /// Gets alarm zone switch
        /// </summary>
        /// <remarks>Gets alarm zone switch</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">Person ID (optional, default to null)</param>
        /// <returns>Task of ApiResponse (GetAlarmZoneSwitchOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetAlarmZoneSwitchOutput>> V10AccessRightsAlarmZoneSwitchesPersonIdGetAsyncWithHttpInfo (string personId);
        /// <summary>
        /// Updates alarm zone switch
        /// </summary>
        /// <remarks>Updates alarm zone switch</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">Input parameters</param>
        /// <param name="personId">Person ID (optional, default to null)</param>
        /// <param name="ignoreBlacklist">Ignore disabling blacklists of other activations (optional, default to false)</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10AccessRightsAlarmZoneSwitchesPersonIdUpdatePostAsync (SetAlarmZoneSwitchInput body, string personId, bool? ignoreBlacklist = null);

        /// <summary>
        /// Updates alarm zone switch
        /// </summary>
        /// <remarks>Updates alarm zone switch</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">Input parameters</param>
        /// <param name="personId">Person ID (optional, default to null)</param>
        /// <param name="ignoreBlacklist">Ignore disabling blacklists of other activations (optional, default to false)</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10AccessRightsAlarmZoneSwitchesPersonIdUpdatePostAsyncWithHttpInfo (SetAlarmZoneSwitchInput body, string personId, bool? ignoreBlacklist = null);
        /// <summary>
        /// Get Access Right Assignment
        /// </summary>
        /// <remarks>Gets list of access right for selected person</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="expand">(optional, default to null)</param>
        /// <param name="filter">(optional, default to null)</param>
        /// <param name="searchString">(optional, default to null)</param>
        /// <param name="count">(optional, default to false)</param>
        /// <param name="orderby">(optional, default to null)</param>
        /// <param name="select">(optional, default to null)</param>
        /// <param name="skip">(optional, default to null)</param>
        /// <param name="top">(optional, default to null)</param>
        /// <returns>Task of GetAccessRightsOutputWithTime</returns>
        System.Threading.Tasks.Task<GetAccessRightsOutputWithTime> V10AccessRightsGetAsync (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);

        /// <summary>
        /// Get Access Right Assignment
        /// </summary>
        /// <remarks>Gets list of access right for selected person</remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="expand">(optional, default to null)</param>
        /// <param name="filter">(optional, default to null)</param>
        /// <param name="searchString">(optional, default to null)</param>
        /// <param name="count">(optional, default to false)</param>
        /// <param name="orderby">(optional, default to null)</param>
        /// <param name="select">(optional, default to null)</param>
        /// <param name="skip">(optional, default to null)</param>
        /// <param name="top">(optional, default to null)</param>
        /// <returns>Task of ApiResponse (GetAccessRightsOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetAccessRightsOutputWithTime>> V10AccessRightsGetAsyncWithHttpInfo (string expand = null, string filter = null, string searchString = null, bool? count = null, string orderby = null, string select = null, int? skip = null, int? top = null);
        #endregion Asynchronous Operations
    }
}
