/*
 * Base for device nodes that share their host's asynchronous connection. Initialize subscribes to
 * the connection's Connected, Disconnected and Receive events, and Release removes the same
 * handlers. A received non-door event whose DeviceID equals this node's Id goes to processEvents.
 * processEvents maps the main and sub codes to an action, builds parameters with fillEventParams
 * and sends the message. A BEGIN_READ_CARD message queues a card scan on the connection, and the
 * result comes back as a SCAN_CARD_SUCCESS or SCAN_CARD_FAIL core event.
 */
using System;
using System.Collections.Generic;
using BS2Net;
using ITV.Misc;
using QuadeDor.zalrifen_run.Connection;
using QuadeDor.zalrifen_run.Utils;
using QuadeDor.zalrifen_run.Utils.Error;
using QuadeDor.zalrifen_run.Utils.Event;
using SharpUtils;
using CSharpRunUtils.IntellectTree;
using static QuadeDor.zalrifen_run.Properties.Resources;

namespace QuadeDor.zalrifen_run.IntellectObjects.Base
{
    internal abstract class AbstractDeviceIntellectObject : ZalrifenTreeBase
    {
        #region Params

        /// <summary>
        /// Parsed from the "_id" parameter on each read; it is both the filter for incoming event
        /// DeviceIDs and the target of ScanCard.
        /// </summary>
        internal uint Id => ItvParams.GetParamAs<uint>("_id", Convert.ToUInt32);
        /// <summary>
        /// A host node resolves to itself; any other device resolves to its nearest host ancestor.
        /// </summary>
        internal HostIntellectObject Host => this as HostIntellectObject ?? GetParent<HostIntellectObject>();
        /// <summary>
        /// Every device under one host gets the same connection object, so each Receive handler
        /// sees events for all of them and must filter by Id.
        /// </summary>
        internal AsyncConnection AsyncConnection => Host.AsyncConnection;
        /// <summary>
        /// When set, access-in events are sent as ALLOWED_ACCESS instead of ACCESS_IN.
        /// </summary>
        internal bool SwapPassOnGranted => ItvParams.GetParamAsBool("_swp_pass_grnt");

        #endregion Params

        #region Ctor

        protected AbstractDeviceIntellectObject(Msg msg) : base(msg)
        {
        }

        #endregion Ctor

        #region Message handlers

        protected override void Initialize(Msg msg)
        {
            base.Initialize(msg);

            // Handlers are attached only after base initialization and are detached in Release;
            // without the detach, a released node would keep reacting to the host's events.
            AsyncConnection.Connected += onAsyncConnectionConnected;
            AsyncConnection.Disconnected += onAsyncConnectionDisconnected;
            AsyncConnection.Receive += onAsyncConnectionReceive;
        }

        protected override void ProcessMessage(Msg msg)
        {
            base.ProcessMessage(msg);
            switch (msg.Action)
            {
                case "BEGIN_READ_CARD":
                    scanCard(msg);
                    break;
            }
        }

        public override void Release()
        {
            AsyncConnection.Connected -= onAsyncConnectionConnected;
            AsyncConnection.Disconnected -= onAsyncConnectionDisconnected;
            AsyncConnection.Receive -= onAsyncConnectionReceive;
            base.Release();
        }

        #endregion Message handlers

        #region EventHandlers

        /// <summary>
        /// Throws on null; otherwise builds a set-state message addressed from this node's core
        /// type and id using the state's array form.
        /// </summary>
        protected void SendSetState(ObjectState state)
        {
            if (state == null)
                throw new ArgumentNullException(nameof(state));

            var msg = CoreMessageHelper.GetSetStateMessage(CoreType, CoreId, state.ToArray());
            SendCoreEvent(msg);
        }

        protected virtual void onAsyncConnectionConnected(object sender, ConnectedEventArgs e) { }
        protected virtual void onAsyncConnectionDisconnected(object sender, DisconnectedEventArgs e) { }

        /// <summary>
        /// Door events are never claimed here. IsHandled is OR-ed, so a true set by another
        /// subscriber stays true, and processEvents runs only when the DeviceID matches.
        /// </summary>
        protected virtual void onAsyncConnectionReceive(object sender, ReceiveEventArgs e)
        {
            var eventObject = e.EventObject;
            if (eventObject != EventObject.Door)
                e.IsHandled |= (e.Event.Info.DeviceID == Id && processEvents(e.Event, e.EventObject));
        }

        protected void scanCard(Msg msg)
        {
            // Door nodes ignore scan requests without reporting anything.
            if (this is DoorIntellectObject)
                return;

            // The lambda is queued and runs later with the connection and a log callback, so Id is
            // read at execution time, not at request time.
            AsyncConnection.AddPrime((connection, log) =>
            {
                var card = new BS2NetCard();
                var id = Id;
                var rc = connection.ScanCard(id, card);

                log($"connection.ScanCard Error={rc} {rc.GetString()}");
                // Checked in order: SDK error, smart card, card that cannot be converted, and only
                // then success with the facility code and card identifier.
                if (rc != BS2NetError.Success)
                    SendCoreEvent("SCAN_CARD_FAIL", rc.GetString());
                else if (card.IsSmartCard)
                    SendCoreEvent("SCAN_CARD_FAIL", string.Format(UnsupportedTypeCard, "SmartCard"));
                else
                {
                    log($"BS2NetCardToIntelelctCard");
                    if (!CardConverter.TryGetCardFromBS2NetCard(card.Card, out var facility_code, out var identifier))
                        SendCoreEvent("SCAN_CARD_FAIL", string.Format(UnsupportedTypeCard, card.Card.Type));
                    else
                        SendCoreEvent("SCAN_CARD_SUCCESS", new Dictionary<string, object>
                        {
                            ["facility_code"] = facility_code,
                            ["card"] = identifier,
                        });
                }
            });
        }

        /// <summary>
        /// Returns whether the event was consumed. User events count as consumed but send nothing,
        /// and codes without a mapped action return false, leaving the event unclaimed.
        /// </summary>
        protected bool processEvents(BS2NetEventSmallBlobEx evt, EventObject eventObject)
        {
            if (eventObject == EventObject.User)
            {
                return true;
            }

            var action = EventHelper.GetAction(evt.Info.MainCode, evt.Info.SubCode);
            if (action == null)
                return false;

            var parms = new Dictionary<string, object>();
            fillEventParams(evt, eventObject, ref parms);

            // The action's extra text is appended last. For example, user name "Ann" with
            // temperature 36.5 gives "36.5°C, Ann" from fillEventParams, and Item2 "door" then
            // makes it "36.5°C, Ann, door".
            if (!string.IsNullOrWhiteSpace(action.Item2))
                parms["param0"] = parms.TryGetValue("param0", out object value) ? $"{value}, {action.Item2}" : action.Item2;

            // The access-in test overrides the mapped action name entirely.
            if (EventHelper.IsAccessIn(evt.Info.MainCode))
                SendMessage(SwapPassOnGranted ? "ALLOWED_ACCESS" : "ACCESS_IN", parms);
            else
                SendMessage(action.Item1, parms);

            return true;
        }

        /// <summary>
        /// Fills parms in place and replaces a null dictionary. A null event returns early, leaving
        /// parms untouched. Every branch extends param0 instead of overwriting it.
        /// </summary>
        protected void fillEventParams(BS2NetEventSmallBlobEx evt, EventObject evtObject, ref Dictionary<string, object> parms)
        {
            if (evt == null)
                return;

            parms = parms ?? new Dictionary<string, object>();
            parms["EventObject"] = evtObject;
            parms["EventMainCode"] = evt.Info.MainCode;
            parms["EventSubCode"] = evt.Info.SubCode;

            switch (evtObject)
            {
                case EventObject.IODevice:
                    var io = evt.GetIOEventData();
                    parms["IODeviceID"] = io.IODeviceID;
                    parms["Port"] = io.Port;
                    parms["Value"] = io.Value;
                    break;

                case EventObject.Door:
                    parms["DoorID"] = evt.DoorID;
                    break;

                case EventObject.Zone:
                    parms["ZoneID"] = evt.ZoneID;
                    break;

                case EventObject.UserAndTnaKey:
                    // A CSN card event carries the card number as ASCII bytes padded with NULs. It
                    // is reported under facility code "suprema_csn", so param0 becomes
                    // "(suprema_csn) 12345".
                    if (evt.Info.MainCode == BS2NetEventMainCode.Card && evt.Info.SubCode == BS2NetEventSubCode.CSN)
                    {
                        parms["card"] = System.Text.Encoding.ASCII.GetString(evt.Data).Trim('\0');
                        parms["facility_code"] = "suprema_csn";
                        parms["param0"] = parms.TryGetValue("param0", out object value) ? $"({parms["facility_code"]}) {parms["card"]} {value}" : $"({parms["facility_code"]}) {parms["card"]}";
                    }
                    else
                    {
                        // Other user events are described by the host's user association; when
                        // none is found, neither param0 nor param1 is set.
                        var assoc = Host.GetUserAssociation(evt.UserID);
                        if (assoc != null)
                        {
                            parms["param0"] = parms.TryGetValue("param0", out object value) ? $"{assoc.Name} {value}" : assoc.Name;
                            parms["param1"] = assoc.IntellectId;
                        }
                    }
                    break;

                case EventObject.Relay:
                    var rly = evt.GetRelayActionData();
                    parms["RelayPort"] = rly.RelayPort;
                    parms["InputPort"] = rly.InputPort;
                    break;

                case EventObject.ZoneIntrusionAlarm:
                    var intr = evt.GetZoneIntrusionAlarmData();
                    parms["ZoneID"] = intr.ZoneID;
                    parms["DoorID"] = intr.DoorID;
                    parms["IODeviceID"] = intr.IODeviceID;
                    parms["Port"] = intr.Port;
                    break;

                case EventObject.ZoneInterlockAlarm:
                    var itr = evt.GetInterlockZoneAlarmData();
                    parms["ZoneID"] = itr.ZoneID;
                    parms["DoorIDs"] = string.Join(",", itr.DoorIDs);
                    break;
            }

            // DateTime.MinValue marks an event without a time, so date and time are omitted.
            if (evt.Info.Time != DateTime.MinValue)
            {
                parms["date"] = evt.Info.Time.ToString("dd-MM-yy");
                parms["time"] = evt.Info.Time.ToString("HH:mm:ss");
            }

            if ((evt.EventMask & BS2NetEventMask.LogWithTemperature) == BS2NetEventMask.LogWithTemperature)
            {
                // The temperature arrives in hundredths of a degree: 3652 becomes 36.52, rounds to
                // 36.5 and is stored as "36.5". It is then placed at the front of param0.
                var temperature = Math.Round(evt.Temperature / 100.0, 1);
                parms["Temperature"] = temperature.ToString("F1");

                string tTemperature = parms["Temperature"] + "°C";
                parms["param0"] = parms.TryGetValue("param0", out var p0) ? $"{tTemperature}, {p0}" : tTemperature;
            }
        }

        #endregion EventHandlers
    }
}
