// The generated Swagger client runtime (IO.Swagger.Client), written for RestSharp 106 and Newtonsoft.Json
// with the members the API classes and models of this part use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;

namespace IO.Swagger.Client
{
    /// <summary>
    /// Lets an API class turn a call's method name and raw response into its own exception, since
    /// CallApi below checks no status code.
    /// </summary>
    public delegate Exception ExceptionFactory(string methodName, IRestResponse response);

    /// <summary>
    /// Gives every API class one shape for its configuration, its base path and the exception
    /// factory it applies to responses.
    /// </summary>
    public interface IApiAccessor
    {
        Configuration Configuration { get; set; }
        string GetBasePath();
        ExceptionFactory ExceptionFactory { get; set; }
    }

    public class ApiException : Exception
    {
        /// <summary>
        /// Holds whatever number the constructor was given, such as an HTTP status, apart from the
        /// message text.
        /// </summary>
        public int ErrorCode { get; set; }
        public ApiException(int errorCode, string message) : base(message) { ErrorCode = errorCode; }
    }

    /// <summary>
    /// All setters are private, so status, headers and typed data stay as they were at
    /// construction, for example a 200 with the body already deserialized into T.
    /// </summary>
    public class ApiResponse<T>
    {
        public int StatusCode { get; private set; }
        public IDictionary<string, string> Headers { get; private set; }
        public T Data { get; private set; }
        public ApiResponse(int statusCode, IDictionary<string, string> headers, T data) { StatusCode = statusCode; Headers = headers; Data = data; }
    }

    public class Configuration
    {
        private ApiClient _apiClient;
        private string _basePath = "/";
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Used by ParameterToString for DateTime and DateTimeOffset values; "o" is the round-trip
        /// ISO 8601 pattern.
        /// </summary>
        public string DateTimeFormat { get; set; } = "o";
        public IDictionary<string, string> DefaultHeader { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Setting BasePath drops the cached client, so the next ApiClient read builds a new
        /// RestClient on the new path; a client assigned through the ApiClient setter is dropped
        /// the same way.
        /// </summary>
        public string BasePath { get { return _basePath; } set { _basePath = value; _apiClient = null; } }
        public ApiClient ApiClient { get { return _apiClient ?? (_apiClient = new ApiClient(this)); } set { _apiClient = value; } }
    }

    public class ApiClient
    {
        /// <summary>
        /// One static instance shared by all clients; it lets Deserialize build models whose
        /// parameterless constructor is not public, and Serialize does not use it.
        /// </summary>
        private static readonly JsonSerializerSettings serializerSettings = new JsonSerializerSettings { ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor };
        public Configuration Configuration { get; private set; }
        public RestClient RestClient { get; private set; }

        public ApiClient(Configuration config)
        {
            Configuration = config;
            // The base URL is read once here, so later BasePath changes reach only a newly built
            // client.
            RestClient = new RestClient(config.BasePath);
        }

        private RestRequest prepareRequest(string path, Method method, List<KeyValuePair<string, string>> queryParams, object postBody,
            Dictionary<string, string> headerParams, Dictionary<string, string> formParams, Dictionary<string, FileParameter> fileParams,
            Dictionary<string, string> pathParams, string contentType)
        {
            var request = new RestRequest(path, method);
            // Each path pair fills its {name} placeholder, e.g. "/persons/{id}" with id "7"
            // becomes "/persons/7"; headers, query pairs, form fields and files follow.
            foreach (var p in pathParams) request.AddParameter(p.Key, p.Value, ParameterType.UrlSegment);
            foreach (var p in headerParams) request.AddHeader(p.Key, p.Value);
            foreach (var p in queryParams) request.AddQueryParameter(p.Key, p.Value);
            foreach (var p in formParams) request.AddParameter(p.Key, p.Value);
            foreach (var p in fileParams) request.Files.Add(p.Value);
            // A body is attached only when one is given; its type is contentType, or
            // application/json when that is null.
            if (postBody != null)
                request.AddParameter(contentType ?? "application/json", postBody, ParameterType.RequestBody);
            return request;
        }

        public object CallApi(string path, Method method, List<KeyValuePair<string, string>> queryParams, object postBody,
            Dictionary<string, string> headerParams, Dictionary<string, string> formParams, Dictionary<string, FileParameter> fileParams,
            Dictionary<string, string> pathParams, string contentType)
        {
            // The RestSharp response comes back typed as object, with no status check or
            // deserialization done here.
            return RestClient.Execute(prepareRequest(path, method, queryParams, postBody, headerParams, formParams, fileParams, pathParams, contentType));
        }

        public async Task<object> CallApiAsync(string path, Method method, List<KeyValuePair<string, string>> queryParams, object postBody,
            Dictionary<string, string> headerParams, Dictionary<string, string> formParams, Dictionary<string, FileParameter> fileParams,
            Dictionary<string, string> pathParams, string contentType)
        {
            return await RestClient.ExecuteAsync(prepareRequest(path, method, queryParams, postBody, headerParams, formParams, fileParams, pathParams, contentType));
        }

        public string ParameterToString(object obj)
        {
            if (obj is DateTime) return ((DateTime)obj).ToString(Configuration.DateTimeFormat);
            if (obj is DateTimeOffset) return ((DateTimeOffset)obj).ToString(Configuration.DateTimeFormat);
            if (obj is bool) return (bool)obj ? "true" : "false";
            // Strings are IEnumerable too, so they are excluded; a list of 1, 2, 3 gives "1,2,3",
            // nested lists flatten the same way, and null falls through to Convert.ToString, which
            // returns "".
            if (obj is IEnumerable && !(obj is string)) return string.Join(",", ((IEnumerable)obj).Cast<object>().Select(ParameterToString));
            return Convert.ToString(obj, System.Globalization.CultureInfo.InvariantCulture);
        }

        public IEnumerable<KeyValuePair<string, string>> ParameterToKeyValuePairs(string collectionFormat, string name, object value)
        {
            // Only the exact "multi" format repeats the name, so id with 1 and 2 gives id=1 and
            // id=2; any other format gives the single pair id=1,2.
            if (collectionFormat == "multi" && value is IEnumerable && !(value is string))
                return ((IEnumerable)value).Cast<object>().Select(v => new KeyValuePair<string, string>(name, ParameterToString(v))).ToList();
            return new[] { new KeyValuePair<string, string>(name, ParameterToString(value)) };
        }

        public string Serialize(object obj)
        {
            // Uses Newtonsoft defaults; null gives null rather than the text "null".
            return obj == null ? null : JsonConvert.SerializeObject(obj);
        }

        public object Deserialize(IRestResponse response, Type type)
        {
            // Byte arrays and strings are returned raw, so a JSON string body keeps its quotes.
            if (type == typeof(byte[])) return response.RawBytes;
            if (type == typeof(string)) return response.Content;
            return JsonConvert.DeserializeObject(response.Content, type, serializerSettings);
        }

        public string SelectHeaderContentType(string[] contentTypes)
        {
            // Picks the first type containing "json" in any case, e.g. text/plain and
            // application/json-patch+json give the second; with none it takes the first, and an
            // empty list gives application/json.
            return contentTypes.Length == 0 ? "application/json" : contentTypes.FirstOrDefault(c => c.ToLower().Contains("json")) ?? contentTypes[0];
        }

        public string SelectHeaderAccept(string[] accepts)
        {
            if (accepts.Length == 0) return null;
            // Exactly "application/json" wins whenever listed in any case; otherwise all are
            // joined, e.g. "text/plain,text/csv", and none gives null.
            return accepts.Contains("application/json", StringComparer.OrdinalIgnoreCase) ? "application/json" : string.Join(",", accepts);
        }

        public static string Base64Encode(string text)
        {
            // Encodes the UTF-8 bytes, e.g. "a:b" becomes "YTpi".
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }

    /// <summary>Dates as "yyyy-MM-dd" (the spec's date format).</summary>
    public class OpenAPIDateConverter : IsoDateTimeConverter
    {
        public OpenAPIDateConverter() { DateTimeFormat = "yyyy-MM-dd"; }
    }

    public class SwaggerDateConverter : IsoDateTimeConverter
    {
        /// <summary>
        /// Same pattern as OpenAPIDateConverter, so written values carry no time of day.
        /// </summary>
        public SwaggerDateConverter() { DateTimeFormat = "yyyy-MM-dd"; }
    }
}
