/*
 * Wraps the generated Client for one server connection. The constructor fixes the base URL.
 * LoginAsync must complete first, because it stores the session token on the client that every
 * later call shares. Each remaining method forwards to a single Client call with
 * APIUtils.API_VERSION added, so callers never pass the version.
 */
using Elrevex;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace QuadeDor
{
    /// <summary>
    /// A logged-in session on the server's REST API: every call goes through the generated Client
    /// with the session token and the API version.
    /// </summary>
    internal class ElrevexSession : IElrevexSession
    {
        private readonly Client _client;
        internal string SessionToken => _client.SessionToken;

        internal ElrevexSession(ConnectionParameters parameters)
        {
            _client = new Client($"https://{parameters.Server}:{parameters.Port}/api/access/onguard/openaccess/", new HttpClient())
            { ApplicationId = APIUtils.APPLICATION_ID };
        }

        internal async Task LoginAsync(Credentials credentials)
        {
            JObject reply = await _client.AddAuthenticationAsync(credentials, APIUtils.API_VERSION);
            // If the reply is null or has no session_token, the token is set to null rather than
            // an exception being raised.
            _client.SessionToken = reply?.Value<string>("session_token");
        }

        public Task<Response9> GetInstancesCountAsync(string typeName) => _client.GetCountAsync(typeName, null, APIUtils.API_VERSION);
        public Task<PagedInstances> GetInstancesAsync(string typeName, string filter, int? pageNumber) => _client.GetInstancesAsync(typeName, filter, pageNumber, APIUtils.API_VERSION);
        /// <summary>
        /// props goes into Property_value_map and prms into In_parameter_value_map. prms defaults
        /// to null when a method takes no inputs.
        /// </summary>
        public Task<ExecuteMethodResults> ExecuteMethodAsync(string typeName, string methodName, dynamic props, dynamic prms = null)
            => _client.ExecuteMethodAsync(typeName, methodName, new ExecuteMethodParameters { Property_value_map = props, In_parameter_value_map = prms }, APIUtils.API_VERSION);
        public Task<SharedResponseDefinition> ModifyLevelAsync(int levelId, AccessLevel levelData) => _client.ModifyAccessLevelAsync(levelId, levelData, APIUtils.API_VERSION);
        /// <summary>
        /// Add and modify both call InstancesAsync and differ only in the HTTP verb, POST or PUT.
        /// </summary>
        public Task<Instance> AddInstanceAsync(string typeName, JObject propValueMap) => _client.InstancesAsync("POST", typeName, propValueMap, APIUtils.API_VERSION);
        public Task<Instance> ModifyInstanceAsync(string typeName, JObject propValueMap) => _client.InstancesAsync("PUT", typeName, propValueMap, APIUtils.API_VERSION);
        /// <summary>
        /// The key becomes a one-entry object. For example, keyName "ID" and keyValue 5 give
        /// {"ID":5}.
        /// </summary>
        public Task<SharedResponseDefinition> DeleteInstanceAsync(string typeName, string keyName, dynamic keyValue)
            => _client.DeleteInstanceAsync(typeName, new JObject { [keyName] = JToken.FromObject(keyValue) }, APIUtils.API_VERSION);
        public Task<Type> GetTypeInfoAsync(string typeName) => _client.GetTypeInfoAsync(typeName, APIUtils.API_VERSION);
        public Task<CardholderOptions> GetCardholderSettingsAsync() => _client.GetCardholderSettingsAsync(APIUtils.API_VERSION);
    }
}
