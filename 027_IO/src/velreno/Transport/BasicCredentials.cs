/*
 * Reads API and push account settings from a Msg and runs two background connections with them.
 * TransportPushApi negotiates a SignalR session over HTTP with Basic auth, opens a hub, passes
 * each broadcastMessage to processBroadcastMessage and retries two seconds after a failure.
 * TransportOpenApi logs in through the Swagger AuthApi, or reuses a token kept in SymelorRegistry.
 * It then keeps that login alive and serves door and data requests through its PersonApi and
 * SysOpsApi clients. Both classes are started by Restart, which stops any running session before
 * launching a new cancellable one, and both report state through IsConnected and the LinkOk and
 * LinkLost events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using QuadeDor;
using RestSharp;
using System.Diagnostics;
using System.Threading;
using System.Net;
using IO.Swagger.Model;
using IO.Swagger.Api;
using QuadeDor.Utils;
using ITV.Misc;
using Microsoft.AspNet.SignalR.Client;
using System.IO;
using Newtonsoft.Json;
using velreno.Utils;
using IO.Swagger.Client;

namespace velreno.Transport
{
   
    /// <summary>
    /// Базовые данные учетки для доступа к апи и к пушам
    /// </summary>
    internal abstract class BasicCredentials
    {
        /// <summary>
        /// Both values are read from Msg parameters whose names each subclass supplies through
        /// loginParamName and passwordParamName.
        /// </summary>
        internal readonly string Login;
        internal readonly string Password;

        protected BasicCredentials(Msg parameters)
        {
            // The abstract name properties are called during base construction; this works because
            // the overrides return constants and read no subclass fields.
            Login = parameters.GetParam(loginParamName);
            Password = parameters.GetParam(passwordParamName);
        }

        protected abstract string loginParamName { get; }
        protected abstract string passwordParamName { get; }
    }

    /// <summary>
    /// Учетка для доступа к пушам
    /// </summary>
    internal sealed class PushCredentials : BasicCredentials
    {
        protected override string loginParamName { get { return "push_user_name"; } }
        protected override string passwordParamName { get { return "push_password"; } }
        internal readonly string Path;

        internal PushCredentials(Msg parameters) : base(parameters)
        {
            // Trailing slashes, backslashes and spaces and leading spaces are removed so the
            // session can append /signalr/negotiate directly, e.g. ' base/push/ ' becomes
            // 'base/push'.
            Path = parameters.GetParam("push_path")
                .TrimEnd(new char[] { '\\', '/', ' '})
                .TrimStart(new char[] { ' ' });
        }
        public override bool Equals(object obj)
        {
            // Two push accounts are equal only when path, login and password all match as strings;
            // null or any other type gives false.
            if ((obj == null) || (!(obj is PushCredentials)))
                return false;
            if (obj == this) return true;

            var ex = obj as PushCredentials;
            return (ex.Path == Path) && (ex.Login == Login) && (ex.Password == Password);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Транспорт для получения пушей
    /// </summary>
    internal sealed partial class TransportPushApi
    {
        /// <summary>
        /// Becomes true after the hub starts or reconnects, and false again on close, error, each
        /// new attempt and cancellation.
        /// </summary>
        internal bool IsConnected { get; set; }

        /// <summary>
        /// These belong to the current session; Restart replaces both and Stop clears them.
        /// </summary>
        private Task _sessionTask;
        private CancellationTokenSource _cts;

        /// <summary>
        /// Базовые тестовые сообщения
        /// </summary>
		/// <returns></returns>
        internal event Action<string> OnBasicMessage;
		/// <summary>
		/// Сообщения с изменениями в справочниках
		/// </summary>
		/// <returns></returns>
        internal event Action<SymelorChangesMessage> OnChangesMessage;
		/// <summary>
		/// Сообщения о проходах
		/// </summary>
		/// <returns></returns>
        internal event Action<SymelorAccessMessage> OnAccessMessage;
		/// <summary>
		/// Сообщения с неведомым телом, потенциальный баг
		/// </summary>
		/// <returns></returns>
        internal event Action<object, string> OnUnexpectedMessage;

        /// <summary>
        /// Уведомление о восстановлении связи.
        /// </summary>
        internal event Action<BasicCredentials> LinkOk;
        /// <summary>
        /// Уведомление о потере связи.
        /// </summary>
        internal event Action<Exception> LinkLost;

        internal TransportPushApi()
        {
            IsConnected = false;
            _sessionTask = null;
            _cts = null;
        }
        internal void Restart(PushCredentials credentials)
        {
            // The previous session is cancelled and awaited briefly before a new token source and
            // session loop are created.
            Stop();
            IsConnected = false;
            _cts = new CancellationTokenSource();
            _sessionTask = session(credentials, _cts.Token);
        }
        public void Stop()
        {
            // Waits at most one second for the session to end. Wait rethrows a cancelled or
            // faulted task as an exception, which is swallowed so Stop can be called at any time,
            // including before the first Restart.
            try
            {
                _cts?.Cancel();
                _sessionTask?.Wait(1000);
            }
            catch { }
            _cts = null;
            _sessionTask = null;
        }
        static SymelorConnection negotiate(string url, string encodedUserPW)
        {
            // The SignalR negotiate step is a plain GET with Basic auth. An error status makes
            // GetResponse throw, which session catches and retries.
            var request = WebRequest.Create(url + "/signalr/negotiate") as HttpWebRequest;
            request.Method = "GET";
            request.ContentType = "application/json; charset=UTF-8";
            request.Headers.Add("Authorization", "Basic " + encodedUserPW);

            var response = (HttpWebResponse)request.GetResponse();
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                // The JSON reply becomes a SymelorConnection whose ConnectionToken and
                // ConnectionId the session copies into hub headers.
                return JsonConvert.DeserializeObject<SymelorConnection>(reader.ReadToEnd());
            }
        }
        async Task session(PushCredentials credentials, CancellationToken token)
        {
            // The loop runs until cancelled. Each pass builds a new hub connection, negotiates,
            // starts it and then idles while it stays connected. Any failure is traced and
            // followed by a two-second wait before the next pass.
            token.ThrowIfCancellationRequested();
            // The Basic auth value is login and password joined by a colon, ASCII-encoded and then
            // Base64-encoded. The same value serves both the negotiate request and the hub
            // headers.
            string encodedUserPW = Convert.ToBase64String(Encoding.ASCII.GetBytes(credentials.Login + ":" + credentials.Password));
            while (token.IsCancellationRequested == false)
            {
                IsConnected = false;
                try
                {
                    Trace.WriteLine("symelor Begin creating hub at path " + credentials.Path);
                    using (var hubConnection = new HubConnection(credentials.Path))
                    {
                        // Closed wraps a fixed exception so LinkLost receives a non-null argument;
                        // Error passes the hub's own exception.
                        hubConnection.Closed += () =>
                        {
                            IsConnected = false;
                            LinkLost?.Invoke(new Exception("Hub closed"));
                        };
                        hubConnection.Error += (e) =>
                        {
                            IsConnected = false;
                            LinkLost?.Invoke(e);
                        };
                        // The flag is set again here after a successful reconnect.
                        hubConnection.Reconnected += () =>
                        {
                            LinkOk?.Invoke(credentials);
                            IsConnected = true;
                        };
                        hubConnection.Reconnecting += () =>
                        {
                            Trace.WriteLine("symelor Hub reconnecting!");
                        };
                        hubConnection.StateChanged += (s) =>
                        {
                            Trace.WriteLine($"symelor Hub state: {s.OldState} -> {s.NewState}");
                        };
                        // Negotiation runs after the handlers are attached and before Start,
                        // because its token and id must go into the headers below.
                        var cData = negotiate(credentials.Path, encodedUserPW);

                        // Transport, protocol version, connection identity and credentials are
                        // added as headers before Start.
                        hubConnection.Headers.Add("transport", "webSockets");
                        hubConnection.Headers.Add("clientProtocol", "1.5");
                        hubConnection.Headers.Add("connectionToken", cData.ConnectionToken);
                        // connectionData names the hub as JSON text, matching the proxy created
                        // below.
                        hubConnection.Headers.Add("connectionData", "[{\"name\":\"exoschangenotifier\"}]");
                        hubConnection.Headers.Add("connectionId", cData.ConnectionId);
                        hubConnection.Headers.Add("Authorization", "Basic " + encodedUserPW);

                        IHubProxy proxy = hubConnection.CreateHubProxy("exosChangeNotifier");

                        // Each broadcastMessage payload arrives untyped as object and goes to
                        // processBroadcastMessage.
                        proxy.On<object>("broadcastMessage", processBroadcastMessage);

                        await hubConnection.Start();

                        // LinkOk fires before IsConnected is set, so a handler that reads
                        // IsConnected still sees false.
                        LinkOk?.Invoke(credentials);
                        IsConnected = true;
                        // Idle loop that keeps the connection object alive until the hub closes;
                        // cancellation ends the session by returning.
                        while (token.IsCancellationRequested == false && hubConnection.State != ConnectionState.Disconnected)
                        {
                            try
                            {
                                // When the hub reaches Disconnected the inner loop ends, the using
                                // block disposes it and the outer loop starts over. Cancellation
                                // during the delay returns from session at once.
                                await Task.Delay(2000, token);
                                Trace.WriteLine("symelor Hub timeout");
                            }
                            catch(TaskCanceledException) { IsConnected = false; return; }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only the message and any inner message are traced, and the loop then goes on
                    // to the delay below.
                    Trace.WriteLine("symelor Push api failed! " + ex.Message);
                    if (ex.InnerException != null)
                        Trace.WriteLine("symelor Push api failed inner! " + ex.InnerException.Message);
                }
                // Cancelling this delay throws TaskCanceledException out of session, ending the
                // task as cancelled; Stop absorbs that.
                await Task.Delay(2000, token);
            }
        }
    }

    /// <summary>
    /// Shape of the negotiate JSON reply; session uses ConnectionToken and ConnectionId from it.
    /// </summary>
    class SymelorConnection
    {
        public string Url { get; set; }
        public string ConnectionToken { get; set; }
        public string ConnectionId { get; set; }
        public decimal KeepAliveTimeout { get; set; }
        public decimal DisconnectedTimeout { get; set; }
        public decimal ConnectionTimeout { get; set; }
        public bool TryWebSockets { get; set; }
        public string ProtocolVersion { get; set; }
        public decimal TransportConnectionTimeout { get; set; }
        public decimal LongPollDelay { get; set; }
    }

    /// <summary>
    /// Учетка для доступа к апи
    /// </summary>
    internal sealed class ApiCredentials : BasicCredentials
    {
        protected override string loginParamName { get { return "api_user_name"; } }
        protected override string passwordParamName { get { return "api_password"; } }
        /// <summary>
        /// Sent as the user name of every session-level call built through Create.
        /// </summary>
        internal readonly string APIKey;
        internal readonly string APIPath;

        /// <summary>
        /// Settings for the login endpoint: the account login and password against APIPath plus
        /// /ExosAuth/api.
        /// </summary>
        internal readonly Configuration AuthConfig;
        internal Configuration Create(string identifier, string relativePath)
        {
            // Session calls use the API key as user name, the given identifier, a session token,
            // as password, and APIPath plus relativePath as base. For example, root and
            // /ExosApi/sysops give root/ExosApi/sysops.
            return new Configuration
            {
                Username = APIKey,
                Password = identifier,
                BasePath = APIPath
                + relativePath
            };
        }
        internal ApiCredentials(Msg parameters) : base(parameters)
        {
            APIKey = parameters.GetParam("api_key");
            // Trimmed like the push path, so relative paths such as /ExosAuth/api join without a
            // doubled slash.
            APIPath = parameters.GetParam("api_path")
                .TrimEnd(new char[] { '\\', '/', ' ' })
                .TrimStart(new char[] { ' ' });
            AuthConfig = new Configuration()
            {
                Username = Login,
                Password = Password,
                BasePath = APIPath + "/ExosAuth/api"
            };
        }
        public override bool Equals(object obj)
        {
            // Two API accounts are equal only when key, path, login and password all match as
            // strings.
            if ((obj == null) || (!(obj is ApiCredentials)))
                return false;
            if (obj == this) return true;

            var ex = obj as ApiCredentials;
            return (ex.APIKey == APIKey) && (ex.APIPath == APIPath) && (ex.Login == Login) && (ex.Password == Password);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Класс для общения с АПИ через Swagger
    /// </summary>
    internal sealed class TransportOpenApi
    {
        /// <summary>
        /// Seconds between keepalive calls. The session checks this on its five-second tick, so a
        /// call goes out between about 120 and 125 seconds after the previous one.
        /// </summary>
        static int KEEPALIVE_TIMEOUT = 120;

        /// <summary>
        /// Key under which SymelorRegistry stores the last issued token, so a later session can try
        /// to reuse it.
        /// </summary>
        private readonly string _rootId;
        private Task _sessionTask;
        private CancellationTokenSource _cts;
        /// <summary>
        /// Both clients are rebuilt after each login and used by the request methods, which first
        /// check IsConnected.
        /// </summary>
        private PersonApi _personApi;
        private SysOpsApi _sysOpsApi;
        /// <summary>
        /// Сами 100% подключили доступ к Swagger
        /// </summary>
        internal bool IsConnected { get; private set; }

        /// <summary>
        /// Уведомление об установлении подключения.
        /// </summary>
        internal event Action<BasicCredentials> LinkOk;
        /// <summary>
        /// Уведомление о потере подключения.
        /// </summary>
        internal event Action<Exception> LinkLost;

        internal TransportOpenApi(string rootId)
        {
            _rootId = rootId;
        }
        internal void Restart(ApiCredentials credentials)
        {
            Stop();
            IsConnected = false;
            _cts = new CancellationTokenSource();
            _sessionTask = session(credentials, _cts.Token);
        }
        internal void Stop()
        {
            // The session is cancelled and awaited for up to one second before the handles and the
            // person client are released.
            _cts?.Cancel();
            _sessionTask?.Wait(1000);
            _cts = null;
            _sessionTask = null;
            _personApi = null;
        }
        /// <summary>
        /// Raised for failed REST responses. It keeps the method name and raw response and parses
        /// the error body into Error, whose code drives the session's retry rules.
        /// </summary>
        internal sealed class ApiExceptionEx : Exception
        {
            internal readonly string MethodName;
            internal readonly IRestResponse Response;

            internal readonly ErrorMessage Error;

            internal ApiExceptionEx(string methodName, IRestResponse response)
            {
                MethodName = methodName;
                Response = response;
                Error = ErrorMessage.Deserialize(Response);
            }

            /// <summary>
            /// Characters that make strValueToString pass a value through ToBase64 before it goes
            /// into a message.
            /// </summary>
            private static readonly char[] RESTRICTED_CHARACTERS = { '<', '>', '|' };

            /// <summary>
            /// Конвертация непонятного тела в строку с ихлючением запрещенных символов
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            static string strValueToString(object value)
            {
                // Null becomes the marker *null*. Other values are cut to 1024 characters and then
                // passed through ToBase64 when HasRestrictedCharacrters reports a hit, e.g. a
                // 3000-character body becomes its first 1024 characters before that check.
                if (value == null)
                    return "*null*";
                string result = value.ToString();
                if (result.Length > 1024)
                    result = result.Substring(0, 1024);
                if (result.HasRestrictedCharacrters())
                    result = result.ToBase64();
                return result;
            }

            /// <summary>
            /// Инъекция параметров ответа при exception в Api
            /// </summary>
            /// <param name="message"></param>
            internal void InjectToMessage(Msg message)
            {
                // The method name is always set. Then comes either a no_resp flag, or the status,
                // content details and each header under h_<name>_value, _type, _content_type and
                // _data_format.
                message.SetParam("method", MethodName);
                if (Response == null)
                    message.SetParam("no_resp", "true");
                else
                {
                    message.SetParam("HTTP_status", Response.StatusCode);
                    message.SetParam("content_encoding", Response.ContentEncoding);
                    message.SetParam("content_length", Response.ContentLength);
                    message.SetParam("content_type", Response.ContentType);
                    // Body and URI go through strValueToString because they can be long or hold
                    // restricted characters.
                    message.SetParam("content", strValueToString(Response.Content));
                    message.SetParam("is_success", Response.IsSuccessful);
                    message.SetParam("resp_status", Response.ResponseStatus);
                    message.SetParam("resp_uri", strValueToString(Response.ResponseUri));
                    message.SetParam("status_descr", Response.StatusDescription);
                    message.SetParam("proto_ver", Response.ProtocolVersion);
                    if (Response.Headers != null)
                    {
                        foreach (var h in Response.Headers)
                        {
                            message.SetParam("h_" + h.Name + "_value", strValueToString(h.Value));
                            message.SetParam("h_" + h.Name + "_type", h.Type);
                            // A missing header content type is written as *no type* instead of
                            // null.
                            message.SetParam("h_" + h.Name + "_content_type", h.ContentType ?? "*no type*");
                            message.SetParam("h_" + h.Name + "_data_format", h.DataFormat);
                        }
                    }
                }
            }
        }
        Exception exceptionFactory(string methodName, IRestResponse response)
        {
            // This is set as ExceptionFactory on every client. A status below 400 returns null, so
            // the call succeeds; status 0, meaning no response, or any status from 400 up yields
            // ApiExceptionEx. For example, 200 gives null, while 404 or 0 gives an exception.
            if ((response.StatusCode != 0) && (response.StatusCode < HttpStatusCode.BadRequest))
                return null;

            return new ApiExceptionEx(methodName, response);
        }

        async Task session(ApiCredentials credentials, CancellationToken token)
        {
            // Each pass obtains a token, builds the clients, reports the link and sends keepalives
            // until cancelled or failing. The finally block then reports the loss, picks the next
            // delay and logs out.
            token.ThrowIfCancellationRequested();
            // firstAttempt makes a first failure raise LinkLost even though no link was ever up.
            // preDelay is the pause before the next attempt and is null on the first pass.
            bool firstAttempt = true;
            int? preDelay = null;
            // Token from an earlier run. If present, the first pass tries a keepalive with it
            // instead of a fresh login.
            var lastUsedToken = SymelorRegistry.GetLastTokenIdentifier(_rootId);
            while (token.IsCancellationRequested == false)
            {
                LoginApi loginApi = null;
                bool logged = false;
                Exception exception = null;
                try
                {
                    #region core try
                    if ((preDelay.HasValue) && (preDelay.Value > 0))
                        await Task.Delay(preDelay.Value);
                    string authToken;
                    if (!string.IsNullOrEmpty(lastUsedToken))
                    {
                        Trace.WriteLine("symelor open API session try reuse token");
                        loginApi = new LoginApi(credentials.Create(lastUsedToken, "/ExosApi/api"))
                        {
                            ExceptionFactory = exceptionFactory
                        };
                        // A successful keepalive shows the stored token still works. The local
                        // copy is then cleared so any later reconnect logs in afresh.
                        await loginApi.V10LoginsKeepMyLoginAlivePostAsync();
                        authToken = lastUsedToken;
                        lastUsedToken = null;
                        Trace.WriteLine("symelor open API session token reused!");
                    }
                    else
                    {
                        Trace.WriteLine("symelor open API session begin login. " + credentials.AuthConfig.BasePath);
                        var authApi = new AuthApi(credentials.AuthConfig)
                        {
                            ExceptionFactory = exceptionFactory
                        };
                        // After a fresh login the token is saved to the registry at once so a
                        // later session can reuse it.
                        authToken = await authApi.V10LoginPostAsync(null);
                        SymelorRegistry.SetLastTokenIdentifier(_rootId, authToken);
                        Trace.WriteLine("symelor open API session auth success.");
                    }
                    // logged marks that a token is held, so the finally block logs out even if
                    // building the clients or the wait loop fails.
                    logged = true;
                    DateTime keepAlive = DateTime.Now.AddSeconds(KEEPALIVE_TIMEOUT);

                    _personApi = new PersonApi(credentials.Create(authToken, "/ExosApi/api"))
                    {
                        ExceptionFactory = exceptionFactory
                    };
                    _sysOpsApi = new SysOpsApi(credentials.Create(authToken, "/ExosApi/sysops"))
                    {
                        ExceptionFactory = exceptionFactory
                    };
                    loginApi = new LoginApi(credentials.Create(authToken, "/ExosApi/api"))
                    {
                        ExceptionFactory = exceptionFactory
                    };
                    IsConnected = true;
                    LinkOk?.Invoke(credentials);
                    while (token.IsCancellationRequested == false)
                    {
                        // On cancellation this tick throws TaskCanceledException, which takes the
                        // same catch and finally path as any other failure, so LinkLost is raised
                        // and the logout is sent.
                        await Task.Delay(5000, token);
                        if (keepAlive < DateTime.Now)
                        {
                            // A keepalive failure leaves the wait loop through the catch, and the
                            // next pass logs in again.
                            await loginApi.V10LoginsKeepMyLoginAlivePostAsync();
                            keepAlive = DateTime.Now.AddSeconds(KEEPALIVE_TIMEOUT);
                            Trace.WriteLine("symelor open API session keepalive.");
                        }
                    }
                    #endregion
                }
                catch(Exception ex)
                {
                    if (!logged)
                        if (!string.IsNullOrEmpty(lastUsedToken))
                            // как минимум авторизация не удалась, поэтому правило проверки токена тут не применимо
                            lastUsedToken = null;
                            
                    
                    exception = ex;
                }
                finally
                {
                    try
                    {
                        // LinkLost fires once per lost link, plus once for a first attempt that
                        // never connected; repeated failures while disconnected stay silent.
                        if ((IsConnected) || (firstAttempt))
                        {
                            firstAttempt = false;
                            IsConnected = false;
                            LinkLost?.Invoke(exception);
                        }
                        // The default retry pause is two seconds. Error 300007 raises it to ten,
                        // and 300008 drops any stored token.
                        preDelay = 2000;
                        if (exception != null)
                        {
                            if (exception is ApiExceptionEx aex)
                            {
                                Trace.WriteLine($"symelor ex {aex.Error.ErrorCode}! {aex.Error.Message}");
                                if (aex.Error.ErrorCode == 300007) // слишком много подключений
                                {
                                    Trace.WriteLine("symelor connection limit reached!");
                                    preDelay = 10000;
                                }
                                else if (aex.Error.ErrorCode == 300008)
                                {
                                    lastUsedToken = null; 
                                    Trace.WriteLine("symelor connection expired token or api key!");
                                }                               
                            }
                            else
                            {
                                // Other exceptions are only traced with their type and any inner
                                // exception, and the default two-second pause applies.
                                Trace.WriteLine("symelor common ex " + exception.Message + ". " + exception.GetType().FullName);
                                if (exception.InnerException != null)
                                    Trace.WriteLine("symelor common ex inner " + exception.InnerException.Message + ". " + exception.InnerException.GetType().FullName);
                            }
                        }
                    }
                    catch(Exception ex) {
                        Trace.WriteLine("symelor unexpected in finally: " + ex.Message);
                    }
                    if (logged)
                    {
                        try
                        {
                            Trace.WriteLine("symelor logout start");
                            await loginApi?.V10LoginsLogoutMyselfPostAsync();
                            Trace.WriteLine("symelor logout end");
                        }
                        catch
                        {
                            Trace.WriteLine("symelor logout failed");
                        }
                    }
                }
                // Cleared per pass so the next attempt starts without the previous client or
                // error.
                loginApi = null;
                exception = null;
            }
        }

        /// <summary>
        /// Команда для открытия двери
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        internal async Task<ExecuteCommandOutputWithTime> OpenDoor(string address)
        {
            // Sends ReleaseOnce for the given device address through the sysops client. When not
            // connected it returns null, whereas the read methods throw.
            if (IsConnected)
                return await _sysOpsApi.V10IdCommandCommandPostAsync(address, "ReleaseOnce", null);
            return null;
        }
		
        /// <summary>
        /// Запрос на получение массива устройств проходных
        /// </summary>
        /// <returns></returns>
        internal async Task<List<DeviceValueDevices>> ReadPassageways()
        {
            if (!IsConnected)
                throw new Exception("ReadPassageways");
            List <DeviceValueDevices> devices = new List<DeviceValueDevices>();
            int skip = 0;
            while (true)
            {
                // Online passageway devices are fetched in pages of 100 in address order, and a
                // short page ends the loop. For example, 250 devices arrive as 100, 100 and 50 at
                // skip 0, 100 and 200, while exactly 200 need a third call that returns none.
                Device response = await _sysOpsApi.V10PeripheryStatusListGetAsync("Online", skip, 100, PeripheryOrderBy.DeviceAddressAscending, null, DeviceTypes.Passageway, null);
                devices.AddRange(response.Value.Devices);
                if (response.Value.Devices.Count < 100)
                {
                    break;
                }
                else
                {
                    skip += response.Value.Devices.Count;
                }
            }
            return devices;
        }

        /// <summary>
        /// Запрос на получение массива персон без отделов
        /// </summary>
        /// <param name="skip">Пропустить персон до imit - входит в комплект для запроса картинок</param>
        /// <returns></returns>
        internal async Task<List<GetPersonOutput2>> ReadPersonsPack(int skip)
        {
            if (!IsConnected)
                throw new Exception("ReadPersonsPack");
            GetPersonsOutput response = await _personApi.V10PersonsGetAsync(null, "PersonBaseData($select = PersonId, PersonIdInternal, LastName, FirstName, PersonalNumber, BirthDate, EMail, PersonType, Comment,DepartmentFk),PersonImageData($select = Image),PersonTenantFreeFields($select = Text11,Text12,Text13)", null, null, null, null, null, skip, 10, null);
            return response.Value;
        }
    }
}
