/*
 * A REST client whose endpoint methods each build a path and query and pass through sendAsync.
 * sendAsync serializes any body to JSON and adds the Application-Id and Session-Token headers when
 * they are set. It then maps the reply by status: 200 becomes the typed result, while 202 and
 * every other status throw ElrevexOnGuard carrying the parsed NewQueuedTask or Error, the raw text
 * and the headers. SessionToken must be set after logging in for later requests to carry it.
 */
namespace Elrevex
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using System = global::System;

    // The REST client's plumbing and the endpoints the driver's session calls.
    public partial class Client
    {
        /// <summary>
        /// Every request goes through this client supplied to the constructor.
        /// </summary>
        private readonly HttpClient _httpClient;

        public Client(string baseUrl, HttpClient httpClient) { BaseUrl = baseUrl; _httpClient = httpClient; }

        public string BaseUrl { get; set; }
        /// <summary>Sent with every request once the session has logged in.</summary>
        public string SessionToken { get; set; }
        public string ApplicationId { get; set; }

        /// <summary>
        /// Headers go on each request, not on the shared client's defaults, so a changed
        /// SessionToken applies from the next request on.
        /// </summary>
        private void PrepareRequest(HttpClient client, HttpRequestMessage request, string url)
        {
            if (ApplicationId != null) request.Headers.Add("Application-Id", ApplicationId);
            if (SessionToken != null) request.Headers.Add("Session-Token", SessionToken);
        }

        /// <summary>
        /// Pairs the parsed object with the raw text so that thrown exceptions can carry the body
        /// as received.
        /// </summary>
        protected struct ObjectResponseResult<T>
        {
            public ObjectResponseResult(T responseObject, string responseText) { Object = responseObject; Text = responseText; }
            public T Object { get; }
            public string Text { get; }
        }

        protected virtual async Task<ObjectResponseResult<T>> ReadObjectResponseAsync<T>(HttpResponseMessage response, IReadOnlyDictionary<string, IEnumerable<string>> headers)
        {
            // A response without content yields default(T), which is null for reference types,
            // along with empty text.
            if (response?.Content == null) return new ObjectResponseResult<T>(default(T), string.Empty);
            var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            try
            {
                return new ObjectResponseResult<T>(JsonConvert.DeserializeObject<T>(text), text);
            }
            catch (JsonException ex)
            {
                // Only JSON parsing failures are wrapped, keeping the status code, body and
                // headers with the original exception.
                throw new ElrevexOnGuard("Could not deserialize the response body string as " + typeof(T).FullName + ".", (int)response.StatusCode, text, headers, ex);
            }
        }

        /// <summary>
        /// Enum names and booleans come out lower-cased, and other values follow the given culture.
        /// </summary>
        private string ConvertToString(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (value is System.Enum) return value.ToString().ToLowerInvariant();
            if (value is bool) return System.Convert.ToString(value, cultureInfo).ToLowerInvariant();
            return System.Convert.ToString(value, cultureInfo);
        }

        /// <summary>
        /// Takes name/value pairs, drops any pair whose value is null and ignores an odd trailing
        /// name. For example, ("id","5","version",null,"queue",true) gives "?id=5&amp;queue=True",
        /// because booleans are not lower-cased here.
        /// </summary>
        private static string query(params object[] nameValues)
        {
            var parts = new List<string>();
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
                if (nameValues[i + 1] != null)
                    parts.Add(System.Uri.EscapeDataString((string)nameValues[i]) + "=" + System.Uri.EscapeDataString(System.Convert.ToString(nameValues[i + 1], System.Globalization.CultureInfo.InvariantCulture)));
            // With no pairs it returns "", so the path gets no bare "?".
            return parts.Count == 0 ? "" : "?" + string.Join("&", parts);
        }

        /// <summary>One request: 200 gives the reply as T, 202 a queued task, anything else the server's Error.</summary>
        private async Task<T> sendAsync<T>(string method, string pathAndQuery, object body, CancellationToken cancellationToken)
        {
            using (var request_ = new HttpRequestMessage(new HttpMethod(method), new System.Uri((BaseUrl != null ? BaseUrl.TrimEnd('/') : "") + pathAndQuery, System.UriKind.RelativeOrAbsolute)))
            {
                request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));
                if (body != null)
                    request_.Content = new StringContent(JsonConvert.SerializeObject(body), System.Text.Encoding.UTF8, "application/json");
                PrepareRequest(_httpClient, request_, request_.RequestUri.ToString());
                // ResponseHeadersRead returns once the headers arrive, and the body is then read
                // inside this using, before the response is disposed.
                using (var response_ = await _httpClient.SendAsync(request_, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
                {
                    // Merges the response and content headers. When a key appears in both, the
                    // first group's value is kept, which is the response header's.
                    var headers_ = response_.Headers.Concat(response_.Content?.Headers ?? Enumerable.Empty<KeyValuePair<string, IEnumerable<string>>>())
                        .GroupBy(h => h.Key).ToDictionary(g => g.Key, g => g.First().Value);
                    var status_ = (int)response_.StatusCode;
                    // Only exactly 200 counts as success; any other 2xx except 202 is read as an
                    // Error and thrown.
                    if (status_ == 200)
                        return (await ReadObjectResponseAsync<T>(response_, headers_).ConfigureAwait(false)).Object;
                    if (status_ == 202)
                    {
                        var queued = await ReadObjectResponseAsync<NewQueuedTask>(response_, headers_).ConfigureAwait(false);
                        // A queued task arrives as an exception, so callers catch
                        // ElrevexOnGuard<NewQueuedTask> to read it.
                        throw new ElrevexOnGuard<NewQueuedTask>("Queued task", status_, queued.Text, headers_, queued.Object, null);
                    }
                    var error = await ReadObjectResponseAsync<Error>(response_, headers_).ConfigureAwait(false);
                    // If the error body itself fails to parse, the non-generic ElrevexOnGuard from
                    // ReadObjectResponseAsync is thrown instead.
                    throw new ElrevexOnGuard<Error>("Error", status_, error.Text, headers_, error.Object, null);
                }
            }
        }

        /// <summary>
        /// This is the only endpoint here that takes a caller's cancellation token; the others pass
        /// CancellationToken.None.
        /// </summary>
        public Task<ManagedAccessLevels> GetManagedAccessLevelsAsync(string id, string version, bool? queue, CancellationToken cancellationToken)
            => sendAsync<ManagedAccessLevels>("GET", "/managed_access_levels" + query("id", id, "version", version, "queue", queue), null, cancellationToken);

        public Task<JObject> AddAuthenticationAsync(Credentials credentials, string version)
            => sendAsync<JObject>("POST", "/authentication" + query("version", version), credentials, CancellationToken.None);

        public Task<Response9> GetCountAsync(string type_name, string filter, string version)
            => sendAsync<Response9>("GET", "/count" + query("type_name", type_name, "filter", filter, "version", version), null, CancellationToken.None);

        public Task<PagedInstances> GetInstancesAsync(string type_name, string filter, int? page_number, string version)
            => sendAsync<PagedInstances>("GET", "/instances" + query("type_name", type_name, "filter", filter, "page_number", page_number, "version", version), null, CancellationToken.None);

        public Task<ExecuteMethodResults> ExecuteMethodAsync(string type_name, string method_name, ExecuteMethodParameters parameters, string version)
            => sendAsync<ExecuteMethodResults>("POST", "/execute_method" + query("type_name", type_name, "method_name", method_name, "version", version), parameters, CancellationToken.None);

        /// <summary>
        /// The caller chooses the HTTP method. The anonymous body serializes as
        /// {"type_name":…,"property_value_map":…}.
        /// </summary>
        public Task<Instance> InstancesAsync(string method, string type_name, object property_value_map, string version)
            => sendAsync<Instance>(method, "/instances" + query("version", version), new { type_name, property_value_map }, CancellationToken.None);

        /// <summary>
        /// Sends DELETE with a JSON body naming the instance's type and property values.
        /// </summary>
        public Task<SharedResponseDefinition> DeleteInstanceAsync(string type_name, object property_value_map, string version)
            => sendAsync<SharedResponseDefinition>("DELETE", "/instances" + query("version", version), new { type_name, property_value_map }, CancellationToken.None);

        /// <summary>
        /// The id is placed in the path, and the access level is the request body.
        /// </summary>
        public Task<SharedResponseDefinition> ModifyAccessLevelAsync(int id, AccessLevel level, string version)
            => sendAsync<SharedResponseDefinition>("PUT", "/access_levels/" + id + query("version", version), level, CancellationToken.None);

        public Task<Type> GetTypeInfoAsync(string type_name, string version)
            => sendAsync<Type>("GET", "/type_info" + query("type_name", type_name, "version", version), null, CancellationToken.None);

        public Task<CardholderOptions> GetCardholderSettingsAsync(string version)
            => sendAsync<CardholderOptions>("GET", "/cardholder_settings" + query("version", version), null, CancellationToken.None);
    }
}
