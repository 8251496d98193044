// The generated API classes of the access system's Open API that the driver calls (login, keep-alive,
// logout, periphery status, node command, persons), in the form of the part's PersonApi.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    public partial interface IPersonApi : IApiAccessor { }

    /// <summary>
    /// Common request path for the generated API classes: each operation gathers its query pairs
    /// through query and sends them through call, or through callWithHttpInfo when the status and
    /// headers are wanted.
    /// </summary>
    public abstract class ApiBase : IApiAccessor
    {
        /// <summary>
        /// A null configuration is replaced by a new default one for this instance.
        /// </summary>
        protected ApiBase(Configuration configuration) { Configuration = configuration ?? new Configuration(); }
        public Configuration Configuration { get; set; }
        public ExceptionFactory ExceptionFactory { get; set; }
        /// <summary>
        /// The base path is read back from the REST client's BaseUrl.
        /// </summary>
        public string GetBasePath() { return Configuration.ApiClient.RestClient.BaseUrl.ToString(); }

        protected async Task<T> call<T>(string name, string path, Method method, Dictionary<string, string> pathParams, List<KeyValuePair<string, string>> queryParams)
        {
            // Keeps only the deserialized body; the status and headers are dropped.
            return (await callWithHttpInfo<T>(name, path, method, pathParams, queryParams)).Data;
        }

        protected async Task<ApiResponse<T>> callWithHttpInfo<T>(string name, string path, Method method, Dictionary<string, string> pathParams, List<KeyValuePair<string, string>> queryParams)
        {
            // A copy, so headers added per call never reach Configuration.DefaultHeader.
            var headerParams = new Dictionary<string, string>(Configuration.DefaultHeader);
            headerParams["Accept"] = Configuration.ApiClient.SelectHeaderAccept(new[] { "application/json" });
            // Basic authentication is added when either part is set: an empty user name with
            // password "p" still sends ":p" encoded.
            if (!string.IsNullOrEmpty(Configuration.Username) || !string.IsNullOrEmpty(Configuration.Password))
                headerParams["Authorization"] = "Basic " + ApiClient.Base64Encode(Configuration.Username + ":" + Configuration.Password);
            // Missing query or path parameters become empty collections; there is no body, form or
            // file content, and JSON is declared as the content type.
            IRestResponse response = (IRestResponse)await Configuration.ApiClient.CallApiAsync(path, method, queryParams ?? new List<KeyValuePair<string, string>>(),
                null, headerParams, new Dictionary<string, string>(), new Dictionary<string, FileParameter>(), pathParams ?? new Dictionary<string, string>(), "application/json");
            // Without an ExceptionFactory every status code, errors included, goes on to
            // deserialization; with one, a non-null exception is thrown before any result is
            // built.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory(name, response);
                if (exception != null) throw exception;
            }
            // The status becomes an int, the headers a name-to-text dictionary, and the body is
            // deserialized into T.
            return new ApiResponse<T>((int)response.StatusCode, response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
                (T)Configuration.ApiClient.Deserialize(response, typeof(T)));
        }

        protected void query(List<KeyValuePair<string, string>> q, string name, object value)
        {
            // Null values add nothing, so optional parameters left null are absent from the URL;
            // an empty collection format is passed through.
            if (value != null) q.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", name, value));
        }
    }

    public class AuthApi : ApiBase
    {
        public AuthApi(Configuration configuration = null) : base(configuration) { }

        /// <summary>
        /// Posts with clientId in the query when it is given, and returns the body as a string.
        /// </summary>
        public Task<string> V10LoginPostAsync(string clientId = null)
        {
            var q = new List<KeyValuePair<string, string>>();
            query(q, "clientId", clientId);
            return call<string>("V10LoginPost", "/v1.0/login", Method.POST, null, q);
        }
    }

    public class LoginApi : ApiBase
    {
        public LoginApi(Configuration configuration = null) : base(configuration) { }

        public Task<VoidResponseOutput> V10LoginsKeepMyLoginAlivePostAsync()
        {
            // Neither call takes parameters; both return the generic void output.
            return call<VoidResponseOutput>("V10LoginsKeepMyLoginAlivePost", "/v1.0/logins/keepMyLoginAlive", Method.POST, null, null);
        }

        public Task<VoidResponseOutput> V10LoginsLogoutMyselfPostAsync()
        {
            return call<VoidResponseOutput>("V10LoginsLogoutMyselfPost", "/v1.0/logins/logoutMyself", Method.POST, null, null);
        }
    }

    public class SysOpsApi : ApiBase
    {
        public SysOpsApi(Configuration configuration = null) : base(configuration) { }

        public Task<ExecuteCommandOutputWithTime> V10IdCommandCommandPostAsync(string id, string command, int? time = null)
        {
            // Required parameters are checked before any request and reported as ApiException with
            // code 400; id and command fill the path placeholders.
            if (id == null) throw new ApiException(400, "Missing required parameter 'id' when calling SysOpsApi->V10IdCommandCommandPost");
            if (command == null) throw new ApiException(400, "Missing required parameter 'command' when calling SysOpsApi->V10IdCommandCommandPost");
            var q = new List<KeyValuePair<string, string>>();
            // time is optional and is sent only when it is not null.
            query(q, "time", time);
            return call<ExecuteCommandOutputWithTime>("V10IdCommandCommandPost", "/v1.0/{id}/command/{command}", Method.POST,
                new Dictionary<string, string> { { "id", id }, { "command", command } }, q);
        }

        public Task<Device> V10PeripheryStatusListGetAsync(string componentType, int? skip = null, int? take = null, PeripheryOrderBy orderBy = PeripheryOrderBy.None,
            string searchString = null, DeviceTypes filterByDeviceType = DeviceTypes.Frontserver, bool? filterDevicesWithAlarm = null)
        {
            if (componentType == null) throw new ApiException(400, "Missing required parameter 'componentType' when calling SysOpsApi->V10PeripheryStatusListGet");
            var q = new List<KeyValuePair<string, string>>();
            query(q, "componentType", componentType);
            query(q, "skip", skip);
            query(q, "take", take);
            // orderBy and filterByDeviceType are enums and never null, so they are always sent, as
            // None and Frontserver by default; the nullable parameters go out only when set.
            query(q, "orderBy", orderBy);
            query(q, "searchString", searchString);
            query(q, "filterByDeviceType", filterByDeviceType);
            query(q, "filterDevicesWithAlarm", filterDevicesWithAlarm);
            return call<Device>("V10PeripheryStatusListGet", "/v1.0/periphery/statusList", Method.GET, null, q);
        }
    }

    public partial class PersonApi
    {
        /// <summary>
        /// PersonApi does not derive from ApiBase; it holds an ApiCaller and forwards Configuration
        /// and ExceptionFactory to it, so both live on one object.
        /// </summary>
        private readonly ApiCaller _caller;
        public PersonApi(Configuration configuration = null) { _caller = new ApiCaller(configuration); }
        public Configuration Configuration { get { return _caller.Configuration; } set { _caller.Configuration = value; } }
        public ExceptionFactory ExceptionFactory { get { return _caller.ExceptionFactory; } set { _caller.ExceptionFactory = value; } }
        public string GetBasePath() { return _caller.GetBasePath(); }

        public Task<GetPersonsOutput> V10PersonsGetAsync(string filter = null, string expand = null, string searchString = null, bool? count = null, string orderby = null,
            string select = null, string personType = null, int? skip = null, int? top = null, bool? includeBlocked = null)
        {
            var q = new List<KeyValuePair<string, string>>();
            // Parameter names that start with "$" are sent exactly as written.
            _caller.Query(q, "$filter", filter);
            _caller.Query(q, "$expand", expand);
            _caller.Query(q, "searchString", searchString);
            _caller.Query(q, "$count", count);
            _caller.Query(q, "$orderby", orderby);
            _caller.Query(q, "$select", select);
            _caller.Query(q, "personType", personType);
            _caller.Query(q, "$skip", skip);
            _caller.Query(q, "$top", top);
            _caller.Query(q, "includeBlocked", includeBlocked);
            return _caller.Call<GetPersonsOutput>("V10PersonsGet", "/v1.0/persons", Method.GET, null, q);
        }

        public async Task<ApiResponse<VoidResponseOutput>> V10PersonsPersonIdReleaseToTenantTenantIdPostAsyncWithHttpInfo(string personId, string tenantId)
        {
            if (personId == null) throw new ApiException(400, "Missing required parameter 'personId' when calling PersonApi->V10PersonsPersonIdReleaseToTenantTenantIdPost");
            if (tenantId == null) throw new ApiException(400, "Missing required parameter 'tenantId' when calling PersonApi->V10PersonsPersonIdReleaseToTenantTenantIdPost");
            // Awaits the call and returns the status, headers and body together.
            return await _caller.CallWithHttpInfo<VoidResponseOutput>("V10PersonsPersonIdReleaseToTenantTenantIdPost", "/v1.0/persons/{personId}/releaseToTenant/{tenantId}", Method.POST,
                new Dictionary<string, string> { { "personId", personId }, { "tenantId", tenantId } }, null);
        }

        /// <summary>
        /// Exposes ApiBase's protected helpers to the enclosing PersonApi.
        /// </summary>
        private sealed class ApiCaller : ApiBase
        {
            internal ApiCaller(Configuration configuration) : base(configuration) { }
            internal Task<T> Call<T>(string name, string path, Method method, Dictionary<string, string> pathParams, List<KeyValuePair<string, string>> q) { return call<T>(name, path, method, pathParams, q); }
            internal Task<ApiResponse<T>> CallWithHttpInfo<T>(string name, string path, Method method, Dictionary<string, string> pathParams, List<KeyValuePair<string, string>> q) { return callWithHttpInfo<T>(name, path, method, pathParams, q); }
            internal void Query(List<KeyValuePair<string, string>> q, string name, object value) { query(q, name, value); }
        }
    }
}
