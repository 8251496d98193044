using System;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ISysOpsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Check and update datastore
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10CheckAndUpdateDataStorePost();

        /// <summary>
        /// Check and update datastore
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10CheckAndUpdateDataStorePostWithHttpInfo();
        /// <summary>
        /// Free event subscriptions
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="force">Force duration units (optional)</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10FreeSysopsEventRegistrationsPost(bool? force = null);

        /// <summary>
        /// Free event subscriptions
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="force">Force duration units (optional)</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10FreeSysopsEventRegistrationsPostWithHttpInfo(bool? force = null);
        /// <summary>
        /// Get alarm actuator disable units
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Context id</param>
        /// <returns>InlineResponse200</returns>
        InlineResponse200 V10IdActuatorsInformationGet(string id);

        /// <summary>
        /// Get alarm actuator disable units
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Context id</param>
        /// <returns>ApiResponse of InlineResponse200</returns>
        ApiResponse<InlineResponse200> V10IdActuatorsInformationGetWithHttpInfo(string id);
        /// <summary>
        /// Execute command in the node
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Node id</param>
        /// <param name="command">Node command</param>
        /// <param name="time">Command duration if applicable (optional)</param>
        /// <returns>ExecuteCommandOutputWithTime</returns>
        ExecuteCommandOutputWithTime V10IdCommandCommandPost(string id, string command, int? time = null);

        /// <summary>
        /// Execute command in the node
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Node id</param>
        /// <param name="command">Node command</param>
        /// <param name="time">Command duration if applicable (optional)</param>
        /// <returns>ApiResponse of ExecuteCommandOutputWithTime</returns>
        ApiResponse<ExecuteCommandOutputWithTime> V10IdCommandCommandPostWithHttpInfo(string id, string command, int? time = null);
        /// <summary>
        /// Get available commands on the node
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Node id</param>
        /// <returns>GetCommandsOutputWithTime</returns>
        GetCommandsOutputWithTime V10IdCommandsGet(string id);

        /// <summary>
        /// Get available commands on the node
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Node id</param>
        /// <returns>ApiResponse of GetCommandsOutputWithTime</returns>
        ApiResponse<GetCommandsOutputWithTime> V10IdCommandsGetWithHttpInfo(string id);
        /// <summary>
        /// Get details for the peripherie component
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Context id</param>
        /// <returns>Detail</returns>
        Detail V10IdDetailsGet(string id);

        /// <summary>
        /// Get details for the peripherie component
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Context id</param>
        /// <returns>ApiResponse of Detail</returns>
        ApiResponse<Detail> V10IdDetailsGetWithHttpInfo(string id);
        /// <summary>
        /// Create or update planned profile for specific component
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="id">Component id</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10IdPlannedProfilesCreatePost(CreateUpdatePlannedProfilesInput body, string id);

        /// <summary>
        /// Create or update planned profile for specific component
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="id">Component id</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10IdPlannedProfilesCreatePostWithHttpInfo(CreateUpdatePlannedProfilesInput body, string id);
        /// <summary>
        /// Get planned profile for specific component
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Component id</param>
        /// <returns>GetPlannedProfilesOutputWithTime</returns>
        GetPlannedProfilesOutputWithTime V10IdPlannedProfilesGet(string id);

        /// <summary>
        /// Get planned profile for specific component
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Component id</param>
        /// <returns>ApiResponse of GetPlannedProfilesOutputWithTime</returns>
        ApiResponse<GetPlannedProfilesOutputWithTime> V10IdPlannedProfilesGetWithHttpInfo(string id);
        /// <summary>
        /// Delete planned profile for specific component and schedule id
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Component id</param>
        /// <param name="scheduleId">Schedule id</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10IdPlannedProfilesScheduleIdDeletePost(string id, string scheduleId);

        /// <summary>
        /// Delete planned profile for specific component and schedule id
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Component id</param>
        /// <param name="scheduleId">Schedule id</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10IdPlannedProfilesScheduleIdDeletePostWithHttpInfo(string id, string scheduleId);
        /// <summary>
        /// Update planned profile for specific component and schedule id
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="id">Component id</param>
        /// <param name="scheduleId">Schedule id</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10IdPlannedProfilesScheduleIdUpdatePost(UpdatePlannedProfilesInput body, string id, string scheduleId);

        /// <summary>
        /// Update planned profile for specific component and schedule id
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="id">Component id</param>
        /// <param name="scheduleId">Schedule id</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10IdPlannedProfilesScheduleIdUpdatePostWithHttpInfo(UpdatePlannedProfilesInput body, string id, string scheduleId);
        /// <summary>
        /// Initialize the datastore based on the current configuration data of the global root node
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="treePathOfTopNode">The treePath to use to find a tree root (optional)</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10InitializeDataStorePost(string treePathOfTopNode = null);

        /// <summary>
        /// Initialize the datastore based on the current configuration data of the global root node
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="treePathOfTopNode">The treePath to use to find a tree root (optional)</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10InitializeDataStorePostWithHttpInfo(string treePathOfTopNode = null);
        /// <summary>
        /// Get nodes
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="componentType">Peripherie component type name, all components must not contain &#39; &#39; (space).</param>
        /// <param name="parentNodeId">Parent node id (optional)</param>
        /// <returns>Node</returns>
        Node V10NodesGet(string componentType, string parentNodeId = null);

        /// <summary>
        /// Get nodes
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="componentType">Peripherie component type name, all components must not contain &#39; &#39; (space).</param>
        /// <param name="parentNodeId">Parent node id (optional)</param>
        /// <returns>ApiResponse of Node</returns>
        ApiResponse<Node> V10NodesGetWithHttpInfo(string componentType, string parentNodeId = null);
        /// <summary>
        /// Get periphery component status
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="componentType">Peripherie component type name, all components must not contain &#39; &#39; (space).</param>
        /// <param name="skip">Skip number of devices (optional)</param>
        /// <param name="take">Take number of devices (optional)</param>
        /// <param name="orderBy">Sort items by one of the fields (optional, default to None)</param>
        /// <param name="searchString">Text that will be searched for in display name, card number, HID number, address IP, address port, address Type and address status. (optional)</param>
        /// <param name="filterByDeviceType">Limit to peripheral groups (optional, default to Frontserver)</param>
        /// <param name="filterDevicesWithAlarm">Filter devices with alarm (optional)</param>
        /// <returns>Device</returns>
        Device V10PeripheryStatusListGet(string componentType, int? skip = null, int? take = null, PeripheryOrderBy orderBy = PeripheryOrderBy.None, string searchString = null, DeviceTypes filterByDeviceType = DeviceTypes.Frontserver, bool? filterDevicesWithAlarm = null);

        /// <summary>
        /// Get periphery component status
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="componentType">Peripherie component type name, all components must not contain &#39; &#39; (space).</param>
        /// <param name="skip">Skip number of devices (optional)</param>
        /// <param name="take">Take number of devices (optional)</param>
        /// <param name="orderBy">Sort items by one of the fields (optional, default to None)</param>
        /// <param name="searchString">Text that will be searched for in display name, card number, HID number, address IP, address port, address Type and address status. (optional)</param>
        /// <param name="filterByDeviceType">Limit to peripheral groups (optional, default to Frontserver)</param>
        /// <param name="filterDevicesWithAlarm">Filter devices with alarm (optional)</param>
        /// <returns>ApiResponse of Device</returns>
        ApiResponse<Device> V10PeripheryStatusListGetWithHttpInfo(string componentType, int? skip = null, int? take = null, PeripheryOrderBy orderBy = PeripheryOrderBy.None, string searchString = null, DeviceTypes filterByDeviceType = DeviceTypes.Frontserver, bool? filterDevicesWithAlarm = null);
        /// <summary>
        /// Recalculates the tree paths and updates data store
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="wait">Wait until the recalculate and updatedatastore finished (increased time-out) (optional)</param>
        /// <param name="forceUpdateDataStore">Force UpdateDataStore (increased time-out) (optional)</param>
        /// <returns>VoidResponseOutput</returns>
        VoidResponseOutput V10RecalculateTreepathsPost(bool? wait = null, bool? forceUpdateDataStore = null);

        /// <summary>
        /// Recalculates the tree paths and updates data store
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="wait">Wait until the recalculate and updatedatastore finished (increased time-out) (optional)</param>
        /// <param name="forceUpdateDataStore">Force UpdateDataStore (increased time-out) (optional)</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        ApiResponse<VoidResponseOutput> V10RecalculateTreepathsPostWithHttpInfo(bool? wait = null, bool? forceUpdateDataStore = null);
        /// <summary>
        /// Get standalone components information
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="skip">Skip number of devices (optional)</param>
        /// <param name="take">Take number of devices (optional)</param>
        /// <param name="orderBy">Sort items by one of the fields (optional, default to None)</param>
        /// <param name="folderId">Peripheral folder id (optional)</param>
        /// <param name="searchString">Text that will be searched for in display name, card number, HID number, address IP, address port, address Type, address status, version and database version (optional)</param>
        /// <param name="filterUpdateRequired">Filter components with software version not updated (optional)</param>
        /// <param name="includeWhiteList">Include white-lists information (optional)</param>
        /// <param name="includeCardLink">Include Card Link information (optional)</param>
        /// <param name="includeOss">Include OSS information (optional)</param>
        /// <returns>StandaloneComponentsOutput</returns>
        StandaloneComponentsOutput V10StandaloneComponentsGet(int? skip = null, int? take = null, PeripheryOrderBy orderBy = PeripheryOrderBy.None, string folderId = null, string searchString = null, bool? filterUpdateRequired = null, bool? includeWhiteList = null, bool? includeCardLink = null, bool? includeOss = null);

        /// <summary>
        /// Get standalone components information
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="skip">Skip number of devices (optional)</param>
        /// <param name="take">Take number of devices (optional)</param>
        /// <param name="orderBy">Sort items by one of the fields (optional, default to None)</param>
        /// <param name="folderId">Peripheral folder id (optional)</param>
        /// <param name="searchString">Text that will be searched for in display name, card number, HID number, address IP, address port, address Type, address status, version and database version (optional)</param>
        /// <param name="filterUpdateRequired">Filter components with software version not updated (optional)</param>
        /// <param name="includeWhiteList">Include white-lists information (optional)</param>
        /// <param name="includeCardLink">Include Card Link information (optional)</param>
        /// <param name="includeOss">Include OSS information (optional)</param>
        /// <returns>ApiResponse of StandaloneComponentsOutput</returns>
        ApiResponse<StandaloneComponentsOutput> V10StandaloneComponentsGetWithHttpInfo(int? skip = null, int? take = null, PeripheryOrderBy orderBy = PeripheryOrderBy.None, string folderId = null, string searchString = null, bool? filterUpdateRequired = null, bool? includeWhiteList = null, bool? includeCardLink = null, bool? includeOss = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Check and update datastore
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10CheckAndUpdateDataStorePostAsync();

        /// <summary>
        /// Check and update datastore
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10CheckAndUpdateDataStorePostAsyncWithHttpInfo();
        /// <summary>
        /// Free event subscriptions
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="force">Force duration units (optional)</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10FreeSysopsEventRegistrationsPostAsync(bool? force = null);

        /// <summary>
        /// Free event subscriptions
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="force">Force duration units (optional)</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10FreeSysopsEventRegistrationsPostAsyncWithHttpInfo(bool? force = null);
        /// <summary>
        /// Get alarm actuator disable units
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Context id</param>
        /// <returns>Task of InlineResponse200</returns>
        System.Threading.Tasks.Task<InlineResponse200> V10IdActuatorsInformationGetAsync(string id);

        /// <summary>
        /// Get alarm actuator disable units
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Context id</param>
        /// <returns>Task of ApiResponse (InlineResponse200)</returns>
        System.Threading.Tasks.Task<ApiResponse<InlineResponse200>> V10IdActuatorsInformationGetAsyncWithHttpInfo(string id);
        /// <summary>
        /// Execute command in the node
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Node id</param>
        /// <param name="command">Node command</param>
        /// <param name="time">Command duration if applicable (optional)</param>
        /// <returns>Task of ExecuteCommandOutputWithTime</returns>
        System.Threading.Tasks.Task<ExecuteCommandOutputWithTime> V10IdCommandCommandPostAsync(string id, string command, int? time = null);

        /// <summary>
        /// Execute command in the node
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Node id</param>
        /// <param name="command">Node command</param>
        /// <param name="time">Command duration if applicable (optional)</param>
        /// <returns>Task of ApiResponse (ExecuteCommandOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<ExecuteCommandOutputWithTime>> V10IdCommandCommandPostAsyncWithHttpInfo(string id, string command, int? time = null);
        /// <summary>
        /// Get available commands on the node
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Node id</param>
        /// <returns>Task of GetCommandsOutputWithTime</returns>
        System.Threading.Tasks.Task<GetCommandsOutputWithTime> V10IdCommandsGetAsync(string id);

        /// <summary>
        /// Get available commands on the node
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Node id</param>
        /// <returns>Task of ApiResponse (GetCommandsOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetCommandsOutputWithTime>> V10IdCommandsGetAsyncWithHttpInfo(string id);
        /// <summary>
        /// Get details for the peripherie component
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Context id</param>
        /// <returns>Task of Detail</returns>
        System.Threading.Tasks.Task<Detail> V10IdDetailsGetAsync(string id);

        /// <summary>
        /// Get details for the peripherie component
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Context id</param>
        /// <returns>Task of ApiResponse (Detail)</returns>
        System.Threading.Tasks.Task<ApiResponse<Detail>> V10IdDetailsGetAsyncWithHttpInfo(string id);
        /// <summary>
        /// Create or update planned profile for specific component
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="id">Component id</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10IdPlannedProfilesCreatePostAsync(CreateUpdatePlannedProfilesInput body, string id);

        /// <summary>
        /// Create or update planned profile for specific component
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="id">Component id</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10IdPlannedProfilesCreatePostAsyncWithHttpInfo(CreateUpdatePlannedProfilesInput body, string id);
        /// <summary>
        /// Get planned profile for specific component
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Component id</param>
        /// <returns>Task of GetPlannedProfilesOutputWithTime</returns>
        System.Threading.Tasks.Task<GetPlannedProfilesOutputWithTime> V10IdPlannedProfilesGetAsync(string id);

        /// <summary>
        /// Get planned profile for specific component
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Component id</param>
        /// <returns>Task of ApiResponse (GetPlannedProfilesOutputWithTime)</returns>
        System.Threading.Tasks.Task<ApiResponse<GetPlannedProfilesOutputWithTime>> V10IdPlannedProfilesGetAsyncWithHttpInfo(string id);
        /// <summary>
        /// Delete planned profile for specific component and schedule id
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Component id</param>
        /// <param name="scheduleId">Schedule id</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10IdPlannedProfilesScheduleIdDeletePostAsync(string id, string scheduleId);

        /// <summary>
        /// Delete planned profile for specific component and schedule id
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="id">Component id</param>
        /// <param name="scheduleId">Schedule id</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10IdPlannedProfilesScheduleIdDeletePostAsyncWithHttpInfo(string id, string scheduleId);
        /// <summary>
        /// Update planned profile for specific component and schedule id
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="id">Component id</param>
        /// <param name="scheduleId">Schedule id</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10IdPlannedProfilesScheduleIdUpdatePostAsync(UpdatePlannedProfilesInput body, string id, string scheduleId);

        /// <summary>
        /// Update planned profile for specific component and schedule id
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="id">Component id</param>
        /// <param name="scheduleId">Schedule id</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10IdPlannedProfilesScheduleIdUpdatePostAsyncWithHttpInfo(UpdatePlannedProfilesInput body, string id, string scheduleId);
        /// <summary>
        /// Initialize the datastore based on the current configuration data of the global root node
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="treePathOfTopNode">The treePath to use to find a tree root (optional)</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10InitializeDataStorePostAsync(string treePathOfTopNode = null);

        /// <summary>
        /// Initialize the datastore based on the current configuration data of the global root node
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="treePathOfTopNode">The treePath to use to find a tree root (optional)</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10InitializeDataStorePostAsyncWithHttpInfo(string treePathOfTopNode = null);
        /// <summary>
        /// Get nodes
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="componentType">Peripherie component type name, all components must not contain &#39; &#39; (space).</param>
        /// <param name="parentNodeId">Parent node id (optional)</param>
        /// <returns>Task of Node</returns>
        System.Threading.Tasks.Task<Node> V10NodesGetAsync(string componentType, string parentNodeId = null);

        /// <summary>
        /// Get nodes
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="componentType">Peripherie component type name, all components must not contain &#39; &#39; (space).</param>
        /// <param name="parentNodeId">Parent node id (optional)</param>
        /// <returns>Task of ApiResponse (Node)</returns>
        System.Threading.Tasks.Task<ApiResponse<Node>> V10NodesGetAsyncWithHttpInfo(string componentType, string parentNodeId = null);
        /// <summary>
        /// Get periphery component status
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="componentType">Peripherie component type name, all components must not contain &#39; &#39; (space).</param>
        /// <param name="skip">Skip number of devices (optional)</param>
        /// <param name="take">Take number of devices (optional)</param>
        /// <param name="orderBy">Sort items by one of the fields (optional, default to None)</param>
        /// <param name="searchString">Text that will be searched for in display name, card number, HID number, address IP, address port, address Type and address status. (optional)</param>
        /// <param name="filterByDeviceType">Limit to peripheral groups (optional, default to Frontserver)</param>
        /// <param name="filterDevicesWithAlarm">Filter devices with alarm (optional)</param>
        /// <returns>Task of Device</returns>
        System.Threading.Tasks.Task<Device> V10PeripheryStatusListGetAsync(string componentType, int? skip = null, int? take = null, PeripheryOrderBy orderBy = PeripheryOrderBy.None, string searchString = null, DeviceTypes filterByDeviceType = DeviceTypes.Frontserver, bool? filterDevicesWithAlarm = null);

        /// <summary>
        /// Get periphery component status
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="componentType">Peripherie component type name, all components must not contain &#39; &#39; (space).</param>
        /// <param name="skip">Skip number of devices (optional)</param>
        /// <param name="take">Take number of devices (optional)</param>
        /// <param name="orderBy">Sort items by one of the fields (optional, default to None)</param>
        /// <param name="searchString">Text that will be searched for in display name, card number, HID number, address IP, address port, address Type and address status. (optional)</param>
        /// <param name="filterByDeviceType">Limit to peripheral groups (optional, default to Frontserver)</param>
        /// <param name="filterDevicesWithAlarm">Filter devices with alarm (optional)</param>
        /// <returns>Task of ApiResponse (Device)</returns>
        System.Threading.Tasks.Task<ApiResponse<Device>> V10PeripheryStatusListGetAsyncWithHttpInfo(string componentType, int? skip = null, int? take = null, PeripheryOrderBy orderBy = PeripheryOrderBy.None, string searchString = null, DeviceTypes filterByDeviceType = DeviceTypes.Frontserver, bool? filterDevicesWithAlarm = null);
        /// <summary>
        /// Recalculates the tree paths and updates data store
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="wait">Wait until the recalculate and updatedatastore finished (increased time-out) (optional)</param>
        /// <param name="forceUpdateDataStore">Force UpdateDataStore (increased time-out) (optional)</param>
        /// <returns>Task of VoidResponseOutput</returns>
        System.Threading.Tasks.Task<VoidResponseOutput> V10RecalculateTreepathsPostAsync(bool? wait = null, bool? forceUpdateDataStore = null);

        /// <summary>
        /// Recalculates the tree paths and updates data store
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="wait">Wait until the recalculate and updatedatastore finished (increased time-out) (optional)</param>
        /// <param name="forceUpdateDataStore">Force UpdateDataStore (increased time-out) (optional)</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10RecalculateTreepathsPostAsyncWithHttpInfo(bool? wait = null, bool? forceUpdateDataStore = null);
        /// <summary>
        /// Get standalone components information
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="skip">Skip number of devices (optional)</param>
        /// <param name="take">Take number of devices (optional)</param>
        /// <param name="orderBy">Sort items by one of the fields (optional, default to None)</param>
        /// <param name="folderId">Peripheral folder id (optional)</param>
        /// <param name="searchString">Text that will be searched for in display name, card number, HID number, address IP, address port, address Type, address status, version and database version (optional)</param>
        /// <param name="filterUpdateRequired">Filter components with software version not updated (optional)</param>
        /// <param name="includeWhiteList">Include white-lists information (optional)</param>
        /// <param name="includeCardLink">Include Card Link information (optional)</param>
        /// <param name="includeOss">Include OSS information (optional)</param>
        /// <returns>Task of StandaloneComponentsOutput</returns>
        System.Threading.Tasks.Task<StandaloneComponentsOutput> V10StandaloneComponentsGetAsync(int? skip = null, int? take = null, PeripheryOrderBy orderBy = PeripheryOrderBy.None, string folderId = null, string searchString = null, bool? filterUpdateRequired = null, bool? includeWhiteList = null, bool? includeCardLink = null, bool? includeOss = null);

        /// <summary>
        /// Get standalone components information
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="skip">Skip number of devices (optional)</param>
        /// <param name="take">Take number of devices (optional)</param>
        /// <param name="orderBy">Sort items by one of the fields (optional, default to None)</param>
        /// <param name="folderId">Peripheral folder id (optional)</param>
        /// <param name="searchString">Text that will be searched for in display name, card number, HID number, address IP, address port, address Type, address status, version and database version (optional)</param>
        /// <param name="filterUpdateRequired">Filter components with software version not updated (optional)</param>
        /// <param name="includeWhiteList">Include white-lists information (optional)</param>
        /// <param name="includeCardLink">Include Card Link information (optional)</param>
        /// <param name="includeOss">Include OSS information (optional)</param>
        /// <returns>Task of ApiResponse (StandaloneComponentsOutput)</returns>
        System.Threading.Tasks.Task<ApiResponse<StandaloneComponentsOutput>> V10StandaloneComponentsGetAsyncWithHttpInfo(int? skip = null, int? take = null, PeripheryOrderBy orderBy = PeripheryOrderBy.None, string folderId = null, string searchString = null, bool? filterUpdateRequired = null, bool? includeWhiteList = null, bool? includeCardLink = null, bool? includeOss = null);
        #endregion Asynchronous Operations
    }
}
