// The server's JSON web API: each call POSTs its request as JSON to BaseUrl + the call's name
// (http://host:port/json/DoorLock) with the session's UserSID, and reads the JSON reply.
using System;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace QuadeDor.WebAPI
{
    /// <summary>
    /// All calls share one HttpClient and the UserSID of the last Authenticate. Nothing serializes
    /// calls, and before a successful Authenticate, requests go with a null UserSID.
    /// </summary>
    internal class WebAPIClient : IDisposable
    {
        /// <summary>
        /// Reused for every call and disposed together with this client.
        /// </summary>
        private readonly HttpClient _http = new HttpClient();

        /// <summary>
        /// The call name is appended with no separator, so BaseUrl must end with the path up to and
        /// including its final slash.
        /// </summary>
        internal string BaseUrl { get; set; }
        internal string SignalRUrl { get; set; }
        /// <summary>The session of the last Authenticate; null before it and after Logout.</summary>
        internal string UserSID { get; private set; }

        internal T Deserialize<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }

        /// <summary>The password travels as its MD5 hash (lowercase hex of the UTF-8 bytes).</summary>
        internal async Task<AuthenticateResponse> Authenticate(string login, string password, CancellationToken token)
        {
            // Cleared first so the login request carries no earlier session, and a failed login
            // leaves UserSID null.
            UserSID = null;
            string hash;
            using (var md5 = MD5.Create())
                hash = string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(password ?? "")).Select(b => b.ToString("x2")));
            var rsp = await call<AuthenticateResponse>(new AuthenticateRequest { UserName = login, PasswordHash = hash }, token);
            UserSID = rsp.UserSID;
            return rsp;
        }

        internal async Task Logout(CancellationToken token)
        {
            // Posts a bare Request to the Logout endpoint. UserSID is cleared only after the call
            // succeeds, so a failed logout keeps the session.
            await call<Response>(new Request(), token);
            UserSID = null;
        }

        /// <summary>
        /// Each wrapper's own member name reaches call through CallerMemberName and becomes the
        /// endpoint path, so renaming a wrapper changes the URL it posts to.
        /// </summary>
        internal Task<DeviceGetListResponse> DeviceGetList(DeviceGetListRequest r, CancellationToken t) => call<DeviceGetListResponse>(r, t);
        internal Task<DeviceSetResponse> DeviceSet(DeviceSetRequest r, CancellationToken t) => call<DeviceSetResponse>(r, t);
        internal Task<DeviceUploadResponse> DeviceUpload(DeviceUploadRequest r, CancellationToken t) => call<DeviceUploadResponse>(r, t);
        internal Task<DoorGetListResponse> DoorGetList(DoorGetListRequest r, CancellationToken t) => call<DoorGetListResponse>(r, t);
        internal Task<DoorSetResponse> DoorSet(DoorSetRequest r, CancellationToken t) => call<DoorSetResponse>(r, t);
        /// <summary>
        /// The door commands share CommandRequest and CommandResponse; only the member name picks
        /// the server action.
        /// </summary>
        internal Task<CommandResponse> DoorLock(CommandRequest r, CancellationToken t) => call<CommandResponse>(r, t);
        internal Task<CommandResponse> DoorUnlock(CommandRequest r, CancellationToken t) => call<CommandResponse>(r, t);
        internal Task<CommandResponse> DoorBlock(CommandRequest r, CancellationToken t) => call<CommandResponse>(r, t);
        internal Task<CommandResponse> DoorAccessIn(CommandRequest r, CancellationToken t) => call<CommandResponse>(r, t);
        internal Task<CommandResponse> DoorAccessOut(CommandRequest r, CancellationToken t) => call<CommandResponse>(r, t);
        internal Task<CommandResponse> DoorLockAll(CommandRequest r, CancellationToken t) => call<CommandResponse>(r, t);
        internal Task<CommandResponse> DoorBlockAll(CommandRequest r, CancellationToken t) => call<CommandResponse>(r, t);
        internal Task<EventGetListResponse> EventGetList(EventGetListRequest r, CancellationToken t) => call<EventGetListResponse>(r, t);
        internal Task<ScheduleGetListResponse> ScheduleGetList(ScheduleGetListRequest r, CancellationToken t) => call<ScheduleGetListResponse>(r, t);
        internal Task<ScheduleGetIntervalsResponse> ScheduleGetIntervals(ScheduleGetIntervalsRequest r, CancellationToken t) => call<ScheduleGetIntervalsResponse>(r, t);
        internal Task<ScheduleSetResponse> ScheduleSet(ScheduleSetRequest r, CancellationToken t) => call<ScheduleSetResponse>(r, t);
        internal Task<ScheduleDeleteResponse> ScheduleDelete(ScheduleDeleteRequest r, CancellationToken t) => call<ScheduleDeleteResponse>(r, t);
        internal Task<AccessGroupGetListResponse> AccessGroupGetList(AccessGroupGetListRequest r, CancellationToken t) => call<AccessGroupGetListResponse>(r, t);
        internal Task<AccessGroupGetRulesResponse> AccessGroupGetRules(AccessGroupGetRulesRequest r, CancellationToken t) => call<AccessGroupGetRulesResponse>(r, t);
        internal Task<AccessGroupSetResponse> AccessGroupSet(AccessGroupSetRequest r, CancellationToken t) => call<AccessGroupSetResponse>(r, t);
        internal Task<AccessGroupDeleteResponse> AccessGroupDelete(AccessGroupDeleteRequest r, CancellationToken t) => call<AccessGroupDeleteResponse>(r, t);
        internal Task<DepartmentGetAllResponse> DepartmentGetAll(DepartmentGetAllRequest r, CancellationToken t) => call<DepartmentGetAllResponse>(r, t);
        internal Task<DepartmentSetResponse> DepartmentSet(DepartmentSetRequest r, CancellationToken t) => call<DepartmentSetResponse>(r, t);
        internal Task<DepartmentDeleteResponse> DepartmentDelete(DepartmentDeleteRequest r, CancellationToken t) => call<DepartmentDeleteResponse>(r, t);
        /// <summary>
        /// Takes no request from the caller and sends an empty EmployeeGetListRequest.
        /// </summary>
        internal Task<EmployeeGetListResponse> EmployeeGetList(CancellationToken t) => call<EmployeeGetListResponse>(new EmployeeGetListRequest(), t);
        internal Task<EmployeeSetResponse> EmployeeSet(EmployeeSetRequest r, CancellationToken t) => call<EmployeeSetResponse>(r, t);
        /// <summary>
        /// Wraps one employee token in a one-element Tokens list; the collection initializer adds
        /// to the list the request object already holds.
        /// </summary>
        internal Task<EmployeeDeleteResponse> EmployeeDelete(int token, CancellationToken t) =>
            call<EmployeeDeleteResponse>(new EmployeeDeleteRequest { Tokens = { token } }, t);
        internal Task<CardGetListResponse> CardGetList(CardGetListRequest r, CancellationToken t) => call<CardGetListResponse>(r, t);
        internal Task<CardSetResponse> CardSet(CardSetRequest r, CancellationToken t) => call<CardSetResponse>(r, t);
        internal Task<ImageGetResponse> ImageGet(ImageGetRequest r, CancellationToken t) => call<ImageGetResponse>(r, t);
        internal Task<CardDeleteResponse> CardDelete(CardDeleteRequest r, CancellationToken t) => call<CardDeleteResponse>(r, t);

        /// <summary>A reply other than 2xx throws HttpRequestException.</summary>
        private async Task<T> call<T>(Request request, CancellationToken token, [CallerMemberName] string name = null)
        {
            // The caller's request object is changed in place: its UserSID is overwritten with the
            // current session.
            request.UserSID = UserSID;
            var body = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            // The cancellation token aborts the POST, and the response is disposed once its body
            // is read.
            using (var rsp = await _http.PostAsync(BaseUrl + name, body, token))
            {
                // Checked before the body is read, so the body of an error reply is never parsed.
                rsp.EnsureSuccessStatusCode();
                // Only the HTTP status is checked; any error reported inside a 2xx JSON body is
                // handed to the caller in T.
                return Deserialize<T>(await rsp.Content.ReadAsStringAsync());
            }
        }

        public void Dispose() { _http.Dispose(); }
    }
}
