/*
 * Keeps a logged-in session open against a web API and its SignalR hub, and retries after any
 * failure until cancelled. RunAsync builds both URLs from the parameters, then loops:
 * authenticate, raise Connected, run the hub until it closes or the token fires, log out, and
 * raise Disconnected. A failed pass waits five seconds before the next one. runSignalR starts the
 * hub, loads device and door states into the root, and then waits. On each Connected hub state it
 * subscribes again with the saved user SID, and every hub message is deserialized and handed to
 * the root.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using ITV.Misc;
using Microsoft.AspNet.SignalR.Client;
using MyResources = QuadeDor.run.Properties.Resources;
using QuadeDor.WebAPI;

namespace QuadeDor
{
    internal class ConnectionManager
    {
        private readonly WebAPIClient _api;
        private readonly Root _root;

        internal event StateEvent<ApiState> StateChanged;

        internal ConnectionManager(Root root, WebAPIClient api)
        {
            if (root == null)
                throw new ArgumentNullException("root");
            if (api == null)
                throw new ArgumentNullException("api");

            _root = root;
            _api = api;
        }

        internal async Task RunAsync(Msg parms, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            var hostAndPort = string.Format("{0}:{1}", parms.GetParam("address"), parms.GetParam("port"));
            // With https<1> the login and the calls go over TLS; the default stays plain HTTP.
            var scheme = parms.GetParamAsBool("https") ? "https" : "http";
            _api.BaseUrl = string.Format("{0}://{1}/json/", scheme, hostAndPort);
            _api.SignalRUrl = string.Format("{0}://{1}/signalr/", scheme, hostAndPort);

            // Holds the message of the last failure; null on the first pass or after a success, so
            // only a pass following a failure is delayed.
            string lastError = null;
            while (!token.IsCancellationRequested)
            {
                try
                {
                    // If the token fires during the delay, the delay throws, the catch takes it,
                    // and the loop condition then ends the loop.
                    if (lastError != null)
                        await Task.Delay(TimeSpan.FromSeconds(5), token);

                    var rsp = await _api.Authenticate(parms.GetParam("login"), parms.GetParam("password"), token);
                    // A response without a user SID counts as a failed login and goes to the catch
                    // like any other error.
                    if (string.IsNullOrWhiteSpace(rsp.UserSID))
                        throw new Exception(MyResources.ErrorInvalidCredentials);

                    lastError = null;
                    StateChanged.Raise(this, ApiState.Connected, hostAndPort);

                    await runSignalR(hostAndPort, token);

                    // CancellationToken.None lets the logout run even when the pass ended through
                    // cancellation.
                    await _api.Logout(CancellationToken.None);

                    StateChanged.Raise(this, ApiState.Disconnected, hostAndPort);
                }
                catch (Exception ex)
                {
                    // An error repeating the previous message raises no new event, so two timeouts
                    // in a row report Disconnected once; a different message reports again.
                    if (lastError == null || lastError != ex.Message)
                    {
                        lastError = ex.Message;
                        StateChanged.Raise(this, ApiState.Disconnected, string.Format("{0} {1}", hostAndPort, ex.Message));
                    }
                }
            }
        }

        private async Task runSignalR(string hostAndPort, CancellationToken token)
        {
            var userSID = _api.UserSID;
            // Set to true by Closed and to false by cancellation; either one ends the wait further
            // down.
            var alive = new TaskCompletionSource<bool>();
            using (var connection = new HubConnection(_api.SignalRUrl))
            using (token.Register(() => alive.TrySetResult(false)))
            {
                var proxy = connection.CreateHubProxy("myHub");
                proxy.On<string>("onMessage", signalR_onMessage);

                // Each Connected state, including reconnects, chains one subscribe call after the
                // previous one, so the calls never overlap.
                var subscribeTask = Task.FromResult(false);
                connection.StateChanged += e =>
                {
                    switch (e.NewState)
                    {
                    case ConnectionState.Connected:
                        _root.SendMessage("EVENT_CHANNEL_OPEN", hostAndPort);
                        subscribeTask = subscribeTask.ContinueWith(_ => subscribeSignalR(proxy, userSID)).Unwrap();
                        break;
                    case ConnectionState.Disconnected:
                        _root.SendMessage("EVENT_CHANNEL_CLOSED", hostAndPort);
                        break;
                    }
                };

                connection.Closed += () => alive.TrySetResult(true);

                connection.Error += ex =>
                {
                    Trace.TraceError("{0}:{1}:hub connection error:{2}", _root.CoreType, _root.CoreId, ex.Message);
                };

                try
                {
                    // The hub is started before the three list requests; a failure in any of these
                    // steps lands in the catch below.
                    await connection.Start();

                    var devices = await _api.DeviceGetList(new DeviceGetListRequest { SubscriptionEnabled = true }, token);
                    _root.ProcessDeviceStates(devices.Device);

                    var doors = await _api.DoorGetList(new DoorGetListRequest { SubscriptionEnabled = true }, token);
                    _root.ProcessDoorStates(doors.Door);

                    await _api.EventGetList(new EventGetListRequest { SubscriptionEnabled = true }, token);
                }
                catch (Exception ex)
                {
                    Trace.TraceError("{0}:{1}:hub connection start:{2}", _root.CoreType, _root.CoreId, ex.Message);
                    _root.SendMessage("EVENT_CHANNEL_CLOSED", string.Format("{0} {1}", hostAndPort, ex.Message));
                    // The session is ended here too; the error goes on to RunAsync's 5 s retry.
                    await _api.Logout(CancellationToken.None);
                    throw;
                }

                try
                {
                    // wait for closing connection
                    await alive.Task;

                    // After cancellation the hub is still open and is stopped here; after Closed
                    // it is already disconnected.
                    if (connection.State != ConnectionState.Disconnected)
                        connection.Stop();
                }
                catch (Exception ex)
                {
                    Trace.TraceError("{0}:{1}:hub connection stop:{2}", _root.CoreType, _root.CoreId, ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns false instead of throwing, so a failed subscribe does not break the
        /// subscribeTask chain for later reconnects.
        /// </summary>
        private async Task<bool> subscribeSignalR(IHubProxy proxy, string userSID)
        {
            try
            {
                await proxy.Invoke<string>("subscribe", userSID);
                Trace.TraceInformation("{0}:{1}:invoke subscribe:OK", _root.CoreType, _root.CoreId);
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("{0}:{1}:invoke subscribe:{2}", _root.CoreType, _root.CoreId, ex.Message);
                return false;
            }
        }

        private void signalR_onMessage(string jsonData)
        {
            try
            {
                // A message that fails to deserialize or process is logged and dropped, and no
                // exception leaves the hub handler.
                _root.ProcessEventResponse(_api.Deserialize<EventResponse>(jsonData));
            }
            catch (Exception ex)
            {
                Trace.TraceError("{0}:{1}:ProcessEventResponse:{2}:{3}",
                    _root.CoreType, _root.CoreId, ex.GetType().Name, ex.Message);
            }
        }
    }
}
