using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class PersonApi : IPersonApi, IO.Swagger.Client.IApiAccessor
    {
        /// <summary>
        /// Assign transitional badge To person Assign transitional badge to person 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body">Assign transitional badge input</param>
        /// <param name="personId">unique identifier of person</param>
        /// <param name="ignoreBlacklist">Ignore blacklist. When specified, the blacklist check is ignored. (optional)</param>
        /// <returns>Task of ApiResponse (AssignTransitionalBadgeOutputWithTime)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<AssignTransitionalBadgeOutputWithTime>> V10PersonsPersonIdAssignTransitionalBadgePostAsyncWithHttpInfo (AssignTransitionalBadgeInput body, string personId, bool? ignoreBlacklist = null)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new IO.Swagger.Client.ApiException(400, "Missing required parameter 'body' when calling PersonApi->V10PersonsPersonIdAssignTransitionalBadgePost");
            // verify the required parameter 'personId' is set
            if (personId == null)
                throw new IO.Swagger.Client.ApiException(400, "Missing required parameter 'personId' when calling PersonApi->V10PersonsPersonIdAssignTransitionalBadgePost");

            // The {personId} placeholder must match the key added to pathParams below.
            var path = "/v1.0/persons/{personId}/assignTransitionalBadge";
            var pathParams = new Dictionary<String, String>();
            // Stays empty unless ignoreBlacklist has a value. Null leaves the parameter out of the
            // query rather than sending false.
            var queryParams = new List<KeyValuePair<String, String>>();
            // This is a copy of DefaultHeader, so the Accept and Authorization entries added below
            // stay on this request and never change the shared defaults.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // path (path) params
            if (personId != null) pathParams.Add("personId", Configuration.ApiClient.ParameterToString(personId)); // path parameter
            // query (query) params
            if (ignoreBlacklist != null) queryParams.AddRange(Configuration.ApiClient.ParameterToKeyValuePairs("", "ignoreBlacklist", ignoreBlacklist)); // query parameter

            // body (http body) parameter
            postBody = Configuration.ApiClient.Serialize(body);

            // The serialized body is declared as JSON.
            String[] contentTypes = {
                "application/json"
            };
            String contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            String[] accepts = {
                "application/json"
            };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            // Add throws ArgumentException if DefaultHeader already holds an "Accept" key, so the
            // defaults must not set that header. A null from SelectHeaderAccept means the request
            // goes without an Accept header.
            if (accept != null)
                headerParams.Add("Accept", accept);
            

            // authentication (Basic) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(Configuration.Username) || !String.IsNullOrEmpty(Configuration.Password))
            {
                // The indexer, not Add, is used so this replaces any Authorization entry copied
                // from DefaultHeader instead of throwing on a duplicate key. The header is set
                // when either credential is non-empty. With Username "u" and Password "p" the
                // value is "Basic dTpw", the Base64 of "u:p". A null part joins as an empty
                // string, so a password alone encodes ":p". When both are empty no header is set
                // here, and any default Authorization entry goes out unchanged.
                headerParams["Authorization"] = "Basic " + ApiClient.Base64Encode(Configuration.Username + ":" + Configuration.Password);
            }
    

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            // Casting the HttpStatusCode enum keeps the numeric code, for example 404 for
            // NotFound.
            int statusCode = (int) response.StatusCode;
            
            // This is the only place a non-success status can become an exception. When
            // ExceptionFactory is null, or returns null for this response, the call falls through
            // and the body is deserialized and returned whatever the status.
            if (ExceptionFactory != null)
            {
               // The operation name is passed without the Async or WithHttpInfo suffix, so the
               // synchronous and asynchronous variants report failures under the same name.
               Exception exception = ExceptionFactory("V10PersonsPersonIdAssignTransitionalBadgePost", response);
               if (exception != null) throw exception;
            }
            
            // ToDictionary throws ArgumentException if the response lists the same header name
            // twice. Data is whatever Deserialize makes of the body as the requested output type.
            return new ApiResponse<AssignTransitionalBadgeOutputWithTime>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
                (AssignTransitionalBadgeOutputWithTime) Configuration.ApiClient.Deserialize(response, typeof(AssignTransitionalBadgeOutputWithTime)));
            
        }

        /// <summary>
        /// Block person 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="personId">unique identifier of person</param>
        /// <returns>IsCardlinkUpdateRequiredOutputWithTime</returns>
        public IsCardlinkUpdateRequiredOutputWithTime V10PersonsPersonIdBlockPost (BlockPersonInput body, string personId)
        {
             // Only Data is returned, so the status code and headers are dropped. Use the
             // WithHttpInfo variant to see them.
             ApiResponse<IsCardlinkUpdateRequiredOutputWithTime> localVarResponse = V10PersonsPersonIdBlockPostWithHttpInfo(body, personId);
             return localVarResponse.Data;
        }

        /// <summary>
        /// Block person 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="personId">unique identifier of person</param>
        /// <returns>ApiResponse of IsCardlinkUpdateRequiredOutputWithTime</returns>
        public ApiResponse< IsCardlinkUpdateRequiredOutputWithTime > V10PersonsPersonIdBlockPostWithHttpInfo (BlockPersonInput body, string personId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new IO.Swagger.Client.ApiException(400, "Missing required parameter 'body' when calling PersonApi->V10PersonsPersonIdBlockPost");
            // verify the required parameter 'personId' is set
            if (personId == null)
                throw new IO.Swagger.Client.ApiException(400, "Missing required parameter 'personId' when calling PersonApi->V10PersonsPersonIdBlockPost");

            // Must stay in step with the asynchronous variant, which builds the same path.
            var path = "/v1.0/persons/{personId}/block";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            // A copy, so per-call headers never leak into Configuration.DefaultHeader.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // path (path) params
            if (personId != null) pathParams.Add("personId", Configuration.ApiClient.ParameterToString(personId)); // path parameter

            // body (http body) parameter
            postBody = Configuration.ApiClient.Serialize(body);

            // The serialized BlockPersonInput is declared as JSON.
            String[] contentTypes = {
                "application/json"
            };
            String contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            String[] accepts = {
                "application/json"
            };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            // Throws if DefaultHeader already has an "Accept" key.
            if (accept != null)
                headerParams.Add("Accept", accept);
            

            // authentication (Basic) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(Configuration.Username) || !String.IsNullOrEmpty(Configuration.Password))
            {
                // Overrides any default Authorization entry. It is skipped only when both
                // credentials are empty.
                headerParams["Authorization"] = "Basic " + ApiClient.Base64Encode(Configuration.Username + ":" + Configuration.Password);
            }
    

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            // Numeric code of the response, kept as returned.
            int statusCode = (int) response.StatusCode;
            
            if (ExceptionFactory != null)
            {
               // Thrown before Deserialize, so a reported error body is never parsed as the output
               // type.
               Exception exception = ExceptionFactory("V10PersonsPersonIdBlockPost", response);
               if (exception != null) throw exception;
            }
            
            // Reached for any status the factory lets through, so an error body is parsed as the
            // output type.
            return new ApiResponse<IsCardlinkUpdateRequiredOutputWithTime>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
                (IsCardlinkUpdateRequiredOutputWithTime) Configuration.ApiClient.Deserialize(response, typeof(IsCardlinkUpdateRequiredOutputWithTime)));
            
        }

        /// <summary>
        /// Block person 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="personId">unique identifier of person</param>
        /// <returns>Task of IsCardlinkUpdateRequiredOutputWithTime</returns>
        public async System.Threading.Tasks.Task<IsCardlinkUpdateRequiredOutputWithTime> V10PersonsPersonIdBlockPostAsync (BlockPersonInput body, string personId)
        {
             // Only Data reaches the caller. Failures surface as exceptions from the awaited call.
             ApiResponse<IsCardlinkUpdateRequiredOutputWithTime> localVarResponse = await V10PersonsPersonIdBlockPostAsyncWithHttpInfo(body, personId);
             return localVarResponse.Data;

        }

        /// <summary>
        /// Block person 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="body"></param>
        /// <param name="personId">unique identifier of person</param>
        /// <returns>Task of ApiResponse (IsCardlinkUpdateRequiredOutputWithTime)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<IsCardlinkUpdateRequiredOutputWithTime>> V10PersonsPersonIdBlockPostAsyncWithHttpInfo (BlockPersonInput body, string personId)
        {
            // verify the required parameter 'body' is set
            if (body == null)
                throw new IO.Swagger.Client.ApiException(400, "Missing required parameter 'body' when calling PersonApi->V10PersonsPersonIdBlockPost");
            // verify the required parameter 'personId' is set
            if (personId == null)
                throw new IO.Swagger.Client.ApiException(400, "Missing required parameter 'personId' when calling PersonApi->V10PersonsPersonIdBlockPost");

            // Same path as the synchronous variant.
            var path = "/v1.0/persons/{personId}/block";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // path (path) params
            if (personId != null) pathParams.Add("personId", Configuration.ApiClient.ParameterToString(personId)); // path parameter

            // body (http body) parameter
            postBody = Configuration.ApiClient.Serialize(body);

            String[] contentTypes = {
                "application/json"
            };
            String contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            String[] accepts = {
                "application/json"
            };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            // Add throws on a duplicate key, so DefaultHeader must not carry Accept.
            if (accept != null)
                headerParams.Add("Accept", accept);
            

            // authentication (Basic) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(Configuration.Username) || !String.IsNullOrEmpty(Configuration.Password))
            {
                // The indexer replaces a default Authorization value instead of throwing.
                headerParams["Authorization"] = "Basic " + ApiClient.Base64Encode(Configuration.Username + ":" + Configuration.Password);
            }
    

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
            
            if (ExceptionFactory != null)
            {
               // When the factory returns an exception it is thrown here and nothing is
               // deserialized.
               Exception exception = ExceptionFactory("V10PersonsPersonIdBlockPost", response);
               if (exception != null) throw exception;
            }
            
            // Reached for any status the factory lets through.
            return new ApiResponse<IsCardlinkUpdateRequiredOutputWithTime>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
                (IsCardlinkUpdateRequiredOutputWithTime) Configuration.ApiClient.Deserialize(response, typeof(IsCardlinkUpdateRequiredOutputWithTime)));
            
        }

        /// <summary>
        /// Deactivate mobile access device 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">unique identifier of person</param>
        /// <returns>VoidResponseOutput</returns>
        public VoidResponseOutput V10PersonsPersonIdDeactivateMobileAccessDevicePost (string personId)
        {
             // Returns just the deserialized output. Status and headers are available only through
             // the WithHttpInfo variant.
             ApiResponse<VoidResponseOutput> localVarResponse = V10PersonsPersonIdDeactivateMobileAccessDevicePostWithHttpInfo(personId);
             return localVarResponse.Data;
        }

        /// <summary>
        /// Deactivate mobile access device 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">unique identifier of person</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        public ApiResponse< VoidResponseOutput > V10PersonsPersonIdDeactivateMobileAccessDevicePostWithHttpInfo (string personId)
        {
            // verify the required parameter 'personId' is set
            if (personId == null)
                throw new IO.Swagger.Client.ApiException(400, "Missing required parameter 'personId' when calling PersonApi->V10PersonsPersonIdDeactivateMobileAccessDevicePost");

            // Must stay in step with the asynchronous variant, which builds the same path.
            var path = "/v1.0/persons/{personId}/deactivateMobileAccessDevice";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            // Stays null, so this POST carries no request body.
            Object postBody = null;

            // path (path) params
            if (personId != null) pathParams.Add("personId", Configuration.ApiClient.ParameterToString(personId)); // path parameter

            // Empty because no body is sent.
            String[] contentTypes = {
                
            };
            String contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            String[] accepts = {
                "application/json"
            };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            if (accept != null)
                headerParams.Add("Accept", accept);
            

            // authentication (Basic) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(Configuration.Username) || !String.IsNullOrEmpty(Configuration.Password))
            {
                // Sent when either credential is non-empty. A null part encodes as empty.
                headerParams["Authorization"] = "Basic " + ApiClient.Base64Encode(Configuration.Username + ":" + Configuration.Password);
            }
    

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
            
            if (ExceptionFactory != null)
            {
               // Skipped entirely when ExceptionFactory is null.
               Exception exception = ExceptionFactory("V10PersonsPersonIdDeactivateMobileAccessDevicePost", response);
               if (exception != null) throw exception;
            }
            
            // Deserialized even for a non-success status when no exception was raised.
            return new ApiResponse<VoidResponseOutput>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
                (VoidResponseOutput) Configuration.ApiClient.Deserialize(response, typeof(VoidResponseOutput)));
            
        }

        /// <summary>
        /// Deactivate mobile access device 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">unique identifier of person</param>
        /// <returns>Task of VoidResponseOutput</returns>
        public async System.Threading.Tasks.Task<VoidResponseOutput> V10PersonsPersonIdDeactivateMobileAccessDevicePostAsync (string personId)
        {
             // Drops status and headers and keeps the deserialized output only.
             ApiResponse<VoidResponseOutput> localVarResponse = await V10PersonsPersonIdDeactivateMobileAccessDevicePostAsyncWithHttpInfo(personId);
             return localVarResponse.Data;

        }

        /// <summary>
        /// Deactivate mobile access device 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">unique identifier of person</param>
        /// <returns>Task of ApiResponse (VoidResponseOutput)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<VoidResponseOutput>> V10PersonsPersonIdDeactivateMobileAccessDevicePostAsyncWithHttpInfo (string personId)
        {
            // verify the required parameter 'personId' is set
            if (personId == null)
                throw new IO.Swagger.Client.ApiException(400, "Missing required parameter 'personId' when calling PersonApi->V10PersonsPersonIdDeactivateMobileAccessDevicePost");

            var path = "/v1.0/persons/{personId}/deactivateMobileAccessDevice";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            // No body is sent for this POST, so postBody stays null.
            Object postBody = null;

            // path (path) params
            if (personId != null) pathParams.Add("personId", Configuration.ApiClient.ParameterToString(personId)); // path parameter

            String[] contentTypes = {
                
            };
            String contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            String[] accepts = {
                "application/json"
            };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            if (accept != null)
                headerParams.Add("Accept", accept);
            

            // authentication (Basic) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(Configuration.Username) || !String.IsNullOrEmpty(Configuration.Password))
            {
                // Replaces rather than adds, so a default Authorization entry cannot cause a
                // duplicate-key error.
                headerParams["Authorization"] = "Basic " + ApiClient.Base64Encode(Configuration.Username + ":" + Configuration.Password);
            }
    

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
            
            if (ExceptionFactory != null)
            {
               Exception exception = ExceptionFactory("V10PersonsPersonIdDeactivateMobileAccessDevicePost", response);
               if (exception != null) throw exception;
            }
            
            // Any status that got past ExceptionFactory reaches this deserialization.
            return new ApiResponse<VoidResponseOutput>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
                (VoidResponseOutput) Configuration.ApiClient.Deserialize(response, typeof(VoidResponseOutput)));
            
        }

        /// <summary>
        /// Person image Returns the .NET Bitmap object 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">unique identifier of person</param>
        /// <returns></returns>
        public void V10PersonsPersonIdImageGet (string personId)
        {
             // The response is discarded, so this call reports failure only by throwing, either on
             // a null personId or through ExceptionFactory.
             V10PersonsPersonIdImageGetWithHttpInfo(personId);
        }

        /// <summary>
        /// Person image Returns the .NET Bitmap object 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">unique identifier of person</param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<object> V10PersonsPersonIdImageGetWithHttpInfo (string personId)
        {
            // verify the required parameter 'personId' is set
            if (personId == null)
                throw new IO.Swagger.Client.ApiException(400, "Missing required parameter 'personId' when calling PersonApi->V10PersonsPersonIdImageGet");

            // GET with no body; the {personId} placeholder must match the pathParams key.
            var path = "/v1.0/persons/{personId}/image";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            // Copied, so the headers added for this request stay off the shared defaults.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // path (path) params
            if (personId != null) pathParams.Add("personId", Configuration.ApiClient.ParameterToString(personId)); // path parameter

            String[] contentTypes = {
                
            };
            String contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            // No media type is listed for the image response, so whether Accept is sent depends on
            // what SelectHeaderAccept returns for an empty list.
            String[] accepts = {
                
            };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            // Only a non-null result is added. A default "Accept" entry would make Add throw.
            if (accept != null)
                headerParams.Add("Accept", accept);
            

            // authentication (Basic) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(Configuration.Username) || !String.IsNullOrEmpty(Configuration.Password))
            {
                // The image request carries the same credentials as the other calls.
                headerParams["Authorization"] = "Basic " + ApiClient.Base64Encode(Configuration.Username + ":" + Configuration.Password);
            }
    

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
            
            if (ExceptionFactory != null)
            {
               // Checked even though no body is read, so a failed image fetch can still throw.
               Exception exception = ExceptionFactory("V10PersonsPersonIdImageGet", response);
               if (exception != null) throw exception;
            }
            
            // Data is always null here. The response body is never read, so the caller gets only
            // the status code and headers.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
                null);
            
        }

        /// <summary>
        /// Person image Returns the .NET Bitmap object 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">unique identifier of person</param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task V10PersonsPersonIdImageGetAsync (string personId)
        {
             // Awaits only for completion and exceptions; the status and headers are dropped.
             await V10PersonsPersonIdImageGetAsyncWithHttpInfo(personId);

        }

        /// <summary>
        /// Person image Returns the .NET Bitmap object 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">unique identifier of person</param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> V10PersonsPersonIdImageGetAsyncWithHttpInfo (string personId)
        {
            // verify the required parameter 'personId' is set
            if (personId == null)
                throw new IO.Swagger.Client.ApiException(400, "Missing required parameter 'personId' when calling PersonApi->V10PersonsPersonIdImageGet");

            var path = "/v1.0/persons/{personId}/image";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // path (path) params
            if (personId != null) pathParams.Add("personId", Configuration.ApiClient.ParameterToString(personId)); // path parameter

            String[] contentTypes = {
                
            };
            String contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            String[] accepts = {
                
            };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            if (accept != null)
                headerParams.Add("Accept", accept);
            

            // authentication (Basic) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(Configuration.Username) || !String.IsNullOrEmpty(Configuration.Password))
            {
                // Overrides any default Authorization entry when a credential is set.
                headerParams["Authorization"] = "Basic " + ApiClient.Base64Encode(Configuration.Username + ":" + Configuration.Password);
            }
    

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
            
            if (ExceptionFactory != null)
            {
               // Same check and name as the synchronous image call.
               Exception exception = ExceptionFactory("V10PersonsPersonIdImageGet", response);
               if (exception != null) throw exception;
            }
            
            // As in the synchronous variant, Data is always null and the body is never read.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
                null);
            
        }

        /// <summary>
        /// Release person to a new Tenant Release person to a new Tenant 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">unique identifier of person</param>
        /// <param name="tenantId">unique identifier of tenant</param>
        /// <returns>VoidResponseOutput</returns>
        public VoidResponseOutput V10PersonsPersonIdReleaseToTenantTenantIdPost (string personId, string tenantId)
        {
             // Only Data is returned. A failed release shows up only as an exception, and only
             // when ExceptionFactory reports it.
             ApiResponse<VoidResponseOutput> localVarResponse = V10PersonsPersonIdReleaseToTenantTenantIdPostWithHttpInfo(personId, tenantId);
             return localVarResponse.Data;
        }

        /// <summary>
        /// Release person to a new Tenant Release person to a new Tenant 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">unique identifier of person</param>
        /// <param name="tenantId">unique identifier of tenant</param>
        /// <returns>ApiResponse of VoidResponseOutput</returns>
        public ApiResponse< VoidResponseOutput > V10PersonsPersonIdReleaseToTenantTenantIdPostWithHttpInfo (string personId, string tenantId)
        {
            // verify the required parameter 'personId' is set
            if (personId == null)
                throw new IO.Swagger.Client.ApiException(400, "Missing required parameter 'personId' when calling PersonApi->V10PersonsPersonIdReleaseToTenantTenantIdPost");
            // verify the required parameter 'tenantId' is set
            if (tenantId == null)
                throw new IO.Swagger.Client.ApiException(400, "Missing required parameter 'tenantId' when calling PersonApi->V10PersonsPersonIdReleaseToTenantTenantIdPost");

            // Both placeholders must match the pathParams keys added below, personId and tenantId.
            var path = "/v1.0/persons/{personId}/releaseToTenant/{tenantId}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            // Copied so that per-request headers leave DefaultHeader untouched.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            // Stays null, since the release call carries only path parameters.
            Object postBody = null;

            // path (path) params
            if (personId != null) pathParams.Add("personId", Configuration.ApiClient.ParameterToString(personId)); // path parameter
            // Added only after the null check above has passed, so this condition always holds
            // here.
            if (tenantId != null) pathParams.Add("tenantId", Configuration.ApiClient.ParameterToString(tenantId)); // path parameter

            // Empty because the request has no body to describe.
            String[] contentTypes = {
                
            };
            String contentType = Configuration.ApiClient.SelectHeaderContentType(contentTypes);

            String[] accepts = {
                "application/json"
            };
            String accept = Configuration.ApiClient.SelectHeaderAccept(accepts);
            // Same duplicate-key rule as above: Add throws if DefaultHeader already sets Accept.
            if (accept != null)
                headerParams.Add("Accept", accept);
            

            // authentication (Basic) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(Configuration.Username) || !String.IsNullOrEmpty(Configuration.Password))
            {
                // Basic credentials go on the release call too. With both empty, any default entry
                // is used as it is.
                headerParams["Authorization"] = "Basic " + ApiClient.Base64Encode(Configuration.Username + ":" + Configuration.Password);
            }
    

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            int statusCode = (int) response.StatusCode;
            
            if (ExceptionFactory != null)
            {
               // A release that fails only throws if ExceptionFactory maps the response to an
               // exception.
               Exception exception = ExceptionFactory("V10PersonsPersonIdReleaseToTenantTenantIdPost", response);
               if (exception != null) throw exception;
            }
            
            // The status code passes through unchanged.
            return new ApiResponse<VoidResponseOutput>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => string.Join(",", x.Value)),
                (VoidResponseOutput) Configuration.ApiClient.Deserialize(response, typeof(VoidResponseOutput)));
            
        }

        /// <summary>
        /// Release person to a new Tenant Release person to a new Tenant 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="personId">unique identifier of person</param>
        /// <param name="tenantId">unique identifier of tenant</param>
        /// <returns>Task of VoidResponseOutput</returns>
        public async System.Threading.Tasks.Task<VoidResponseOutput> V10PersonsPersonIdReleaseToTenantTenantIdPostAsync (string personId, string tenantId)
        {
             // Same as the synchronous wrapper: only Data is kept.
             ApiResponse<VoidResponseOutput> localVarResponse = await V10PersonsPersonIdReleaseToTenantTenantIdPostAsyncWithHttpInfo(personId, tenantId);
             return localVarResponse.Data;

        }
    }
}
