/*
 * Keeps a SignalR connection to the server's event bridge hub alive in a background retry loop and
 * passes what the hub pushes on as .NET events. Start cancels any running loop through the shared
 * CancellationTokenSource and launches poll. On each pass, poll opens a fresh hub connection
 * through getWebEventBridgeProxy, creates or modifies a subscription whose id is stored per RootId
 * in ElrevexRegistry, and then sends heartbeats until cancelled. A failure ends the pass and its
 * connection is disposed; after a two-second pause the loop starts over. When the subscription is
 * reported missing, the stored id is cleared so the next pass creates a new one.
 */
namespace QuadeDor
{
    using Elrevex;
    using Microsoft.AspNet.SignalR.Client;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    internal class EventsBridge
    {
        private static readonly string HUB_NAME = "Outbound";

        /// <summary>
        /// Holds the source for the running poll loop, or null when none runs; Stop cancels and
        /// drops it, and Start replaces it.
        /// </summary>
        private CancellationTokenSource _cts;

        internal EventsBridge()
        {            
            this._cts = null;
        }
                              
        /// <summary>
        /// Sent as the first argument of the CreateSubscription, ModifySubscription and
        /// ConnectionHeartbeat calls, pairing the session token given to Start with
        /// APIUtils.APPLICATION_ID.
        /// </summary>
        private class SecurityInfo
        {
            public string SessionToken { get; set; }
            public string ApplicationId { get; set; }
        }

        /// <summary>
        /// Compared by exact text with a caught exception's message; a match clears the stored
        /// subscription id so the next pass creates a new one.
        /// </summary>
        private static readonly string HUB_NOT_EXISTS_ERROR = "The event subscription does not exist.";

        /// <summary>
        /// Builds a new hub connection and registers every client callback before Start, so
        /// messages that arrive right after connecting already have a handler. It returns the proxy
        /// and the connection together so the caller can both invoke and dispose. A failed Start
        /// shows up as an exception from the await, which poll's general catch handles.
        /// </summary>
        private async Task<Tuple<IHubProxy, HubConnection>> getWebEventBridgeProxy(string webEventBridgeUri)
        {
            var connection          = new HubConnection(webEventBridgeUri);
            IHubProxy proxyHub      = connection.CreateHubProxy(HUB_NAME);

            proxyHub.On<IDictionary<string, object>>("OnBusinessEventReceived", d => {
                // Copying the event to a local before the null-conditional call means a handler
                // detached on another thread cannot become a null dereference here.
                EventHandler<ChannelArgs<IDictionary<string, object>>> handler = OnChannelEvent;
                handler?.Raise(this, new ChannelArgs<IDictionary<string, object>>(d));
            });

            proxyHub.On<string>("OnExceptionRaised", s => {
                EventHandler<ChannelArgs<string>> handler = OnChannelException;
                handler?.Raise(this, new ChannelArgs<string>(s));
            });

            proxyHub.On("OnConnectionFromMessageBusLost", () => {
                EventHandler<ChannelArgs<string>> handler = OnChannelClosed;
                handler?.Raise(this, new ChannelArgs<string>("Connection to message bus lost"));
            });

            proxyHub.On("OnConnectionToMessageBusEstablished", () => {
                EventHandler<ChannelArgs<string>> handler = OnChannelOpened;
                handler?.Raise(this, new ChannelArgs<string>("Connection to message bus established"));
            });

            // Management events reach the same OnChannelEvent as business events, so subscribers
            // cannot tell them apart by which event fired.
            proxyHub.On<IDictionary<string, object>>("OnManagementEvent", d => {
                EventHandler<ChannelArgs<IDictionary<string, object>>> handler = OnChannelEvent;
                handler?.Raise(this, new ChannelArgs<IDictionary<string, object>>(d));
            });

            Task connectionTask     = connection.Start();
            await connectionTask;
            if (connectionTask.IsFaulted)
            {
                OnChannelFailed(this, new ChannelArgs<string>("Unable connect to event HUB"));
                return null;
            }

            if(connectionTask.Exception != null)
            {
                OnChannelFailed(this, new ChannelArgs<string>(connectionTask.Exception.Message));
                return null;
            }

            return Tuple.Create(proxyHub, connection);
        }

        private async void poll(string sessionToken, ConnectionParameters parameters, CancellationToken token)
        {
            // Used only when no subscription id is stored for this RootId; otherwise the stored id
            // is modified instead.
            NewEventSubscription newEventSub  = new NewEventSubscription() { Description = "NorviVio Event Subscription", Is_durable = true };
            String schemaUri                  = string.Format("https://{0}:{1}/api/access/onguard/openaccess/", parameters.Server, parameters.Port);
            String webEventBridgeUri          = $"{schemaUri}/{"eventbridge"}";
            // onFailInitialize makes the next pass wait two seconds before reconnecting.
            // hubEstablished records whether the last pass got a subscription, so a general
            // failure raises OnChannelFailed only on the first error after a working state, not on
            // every retry.
            Boolean onFailInitialize          = false;
            Boolean hubEstablished = true;
            HubConnection connection = null;
            
            while (!token.IsCancellationRequested)
            {
                try
                {
                    if (onFailInitialize)
                    {
                        // If Stop cancels during this wait, the delay throws and the general catch
                        // sees hubEstablished as false, so no failure event is raised; the outer
                        // loop then exits.
                        await Task.Delay(2000, token);
                        onFailInitialize = false;
                    }

                    // Each pass connects afresh; connection is declared outside the try so that
                    // finally can dispose it whichever path the pass takes.
                    var webEventBridgeProxyTuple = await getWebEventBridgeProxy(webEventBridgeUri);
                    var proxy = webEventBridgeProxyTuple?.Item1;
                    connection = webEventBridgeProxyTuple?.Item2;
                    if (proxy == null)
                    {
                        hubEstablished     = false;
                        onFailInitialize   = true;
                        continue;
                    }

                    var secInfo            = new SecurityInfo() { ApplicationId = APIUtils.APPLICATION_ID, SessionToken = sessionToken };
                    EventSubscription eventSubscr = null;

                    // The subscription id is read from the registry on every pass, so a reconnect,
                    // even after a new Start, resumes the same subscription rather than creating
                    // another.
                    var subId = ElrevexRegistry.GetLastSubscriptionId(parameters.RootId);

                    System.Diagnostics.Trace.WriteLine($"lenelog: Events bridge. Loop with subId '{subId}'");
                    if (!subId.HasValue)
                    {
                        System.Diagnostics.Trace.WriteLine($"lenelog: Events bridge. Begin create subscription...");
                        eventSubscr = await proxy.Invoke<EventSubscription>("CreateSubscription", secInfo, newEventSub);
                        System.Diagnostics.Trace.WriteLine($"lenelog: Events bridge. Subscription '{eventSubscr?.Id.ToString() ?? "null"}' created.");
                        ElrevexRegistry.SetLastSubscriptionId(parameters.RootId, eventSubscr.Id.Value);
                    }
                    else
                    {
                        System.Diagnostics.Trace.WriteLine($"lenelog: Events bridge. Try modify subscription '{subId}'...");
                        // A null result counts as a failure below and leads to a retry with the
                        // same stored id; only a not-found error clears that id.
                        eventSubscr = await proxy.Invoke<EventSubscription>("ModifySubscription", secInfo, new ModifyEventSubscription(subId.Value, "NorviVio Event Subscription"));
                        if (eventSubscr != null)
                            System.Diagnostics.Trace.WriteLine($"lenelog: Events bridge. Subscription '{subId}' ({eventSubscr.Id}) modified. Created: {eventSubscr.Created_date}" );
                        else
                            System.Diagnostics.Trace.WriteLine($"lenelog: Events bridge. Subscription '{subId}' modification failed!");
                    }

                    if (eventSubscr == null)
                    {
                        hubEstablished   = false;
                        onFailInitialize = true;
                        continue;
                    }

                    // Set only once a subscription exists, so a later general exception is
                    // reported once through OnChannelFailed.
                    hubEstablished = true;
                    // Heartbeats every two seconds keep the subscription alive; cancelling the
                    // token ends the delay without throwing, so Stop reaches StopSubscription below.
                    while (!token.IsCancellationRequested)
                    {
                        await proxy.Invoke("ConnectionHeartbeat", secInfo, eventSubscr);
                        await Task.WhenAny(Task.Delay(2000, token));
                    }

                    // Reached only after cancellation; if this throws, the catches and finally
                    // still run, and the outer loop then ends because the token is cancelled.
                    await proxy.Invoke("StopSubscription");                    
                }
                catch (HubException hubex)
                {
                    // Hub error data can arrive as a JSON object; each of its properties is
                    // traced. A code of exactly "system.not_found" means the stored subscription
                    // is gone, so its id is cleared and the next pass calls CreateSubscription.
                    if (hubex.ErrorData != null && hubex.ErrorData is Newtonsoft.Json.Linq.JObject)
                    {
                        if (hubex.ErrorData is Newtonsoft.Json.Linq.JObject)
                        {
                            foreach(var jprop in (hubex.ErrorData as Newtonsoft.Json.Linq.JObject).Properties())
                                System.Diagnostics.Trace.WriteLine($"lenelog: Events bridge failed. Jo data prop: {jprop.Name} : {jprop.Value.ToString()}");
                        }


                        var codeProperty = ((hubex.ErrorData as Newtonsoft.Json.Linq.JObject)?.Property("code"));
                        if (codeProperty != null && codeProperty.Value.Type == Newtonsoft.Json.Linq.JTokenType.String && codeProperty.Value.Value<string>() == "system.not_found")
                            ElrevexRegistry.SetLastSubscriptionId(parameters.RootId, null);
                        else
                            System.Diagnostics.Trace.WriteLine($"lenelog: Events bridge exception (code prop not found): {hubex.Message}.");
                    }
                    else
                    {
                        System.Diagnostics.Trace.WriteLine($"lenelog: Events bridge exception 2: {hubex.Message}.");
                    }
                    
                    // Every hub error, whether or not it cleared the id, delays the next pass by
                    // two seconds and keeps the next general failure from raising OnChannelFailed.
                    onFailInitialize = true;
                    hubEstablished = false;
                }
                catch (Exception ex)
                {
                    if (hubEstablished)
                    {
                        this.OnChannelFailed(this, new ChannelArgs<string>("Events bridge connection failed!"));
                    }
                    // Same recovery as the not_found code, but for errors recognised only by their
                    // message text.
                    if (ex.Message == HUB_NOT_EXISTS_ERROR) { ElrevexRegistry.SetLastSubscriptionId(parameters.RootId, null); System.Diagnostics.Trace.WriteLine("lenelog: Events bridge clean (by native ex) subscription as not existed."); }
                    System.Diagnostics.Trace.WriteLine($"lenelog: Events bridge failed: {ex.Message}");
                    onFailInitialize = true;
                    hubEstablished = false;
                }
                finally
                {
                    // A pass's connection ends with it, or it would go on delivering events beside the next one's.
                    // Dispose waits for the open long poll, so it runs off this loop.
                    var ended = connection;
                    connection = null;
                    if (ended != null) Task.Run(() => ended.Dispose());
                }
            }
        }
        
        /// <summary>
        /// OnChannelFailed reports connection and subscription failures. OnChannelOpened and
        /// OnChannelClosed mirror the hub's message-bus notifications, OnChannelEvent carries
        /// business and management events, and OnChannelException carries the hub's error text.
        /// </summary>
        internal event EventHandler<ChannelArgs<string>> OnChannelFailed;
        internal event EventHandler<ChannelArgs<string>> OnChannelOpened;
        internal event EventHandler<ChannelArgs<string>> OnChannelClosed;
        internal event EventHandler<ChannelArgs<IDictionary<string, object>>> OnChannelEvent;
        internal event EventHandler<ChannelArgs<string>> OnChannelException;

        /// <summary>
        /// Only requests cancellation; the loop finishes its current await, sends StopSubscription
        /// if it was heartbeating, and disposes its connection itself.
        /// </summary>
        internal void Stop()
        {
            if (_cts != null)
            {
                _cts.Cancel();
                _cts = null;
            }
        }

        /// <summary>
        /// Calling Stop first means at most one poll loop holds a live token per instance. poll is
        /// async void, so this returns at its first await, and later failures never reach the
        /// caller.
        /// </summary>
        internal void Start(string sessionToken, ConnectionParameters connectionParameters)
        {
            Stop();
            this._cts = new CancellationTokenSource();
            poll(sessionToken, connectionParameters, _cts.Token);
        }
    }
}
