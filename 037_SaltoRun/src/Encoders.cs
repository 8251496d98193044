/*
 * Keeps the platform's encoder objects keyed by their platform id and turns key requests into
 * lock-server commands. send queues a completion event in _sent before it raises SendCommand, and
 * ProcessResponse takes entries off that queue in order. So each raised command needs exactly one
 * ProcessResponse call, in the order the commands were sent. ParseRows collects the encoders the
 * server reports into _server, and Clear resets that list. GetAutoConfigList compares _server with
 * the configured objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using Salto.Run.Types;

namespace Salto.Run
{
    /// <summary>
    /// Key encoders: the SALTO_ENCODER objects (params salto_id, ip_address, timeout), the encoders the lock
    /// server lists, and the key commands for a user raised through SendCommand.
    /// </summary>
    internal class Encoders : ICommandSender
    {
        private readonly Dictionary<string, SaltoEncoder> _objects = new Dictionary<string, SaltoEncoder>();
        private List<SaltoEncoder> _server = new List<SaltoEncoder>();
        private readonly Queue<Msg> _sent = new Queue<Msg>();

        public event EventHandler<CommandArgs> SendCommand;
        internal event EventHandler<SaltoCommandExceptionArgs> ServerException;
        /// <summary>A key command done: the event for the core, on the encoder, named after the command.</summary>
        internal event EventHandler<ContainingEventArgs<Msg>> KeyDone;

        internal void ProcessIntellectMessage(Msg msg)
        {
            switch (msg.Action)
            {
                case "INIT":
                case "ENABLE_OBJ":
                case "SET_PARAMS":
                    var enc = new SaltoEncoder { IntellectId = msg.SourceId, IpAddress = msg.GetParam("ip_address") };
                    // An empty or missing salto_id leaves EncoderId as SaltoEncoder sets it.
                    if (!string.IsNullOrEmpty(msg.GetParam("salto_id"))) enc.EncoderId = msg.GetParam("salto_id");
                    int timeout;
                    // A missing or non-numeric timeout leaves Timeout at its SaltoEncoder value.
                    if (int.TryParse(msg.GetParam("timeout"), out timeout)) enc.Timeout = timeout;
                    // The whole entry is replaced, so a later SET_PARAMS without salto_id or
                    // timeout does not keep the earlier values.
                    lock (_objects) _objects[msg.SourceId] = enc;
                    break;
                case "DELETE":
                case "DISABLE_OBJ":
                    lock (_objects) _objects.Remove(msg.SourceId);
                    break;
                case IntellectEvents.ASSIGN_KEY:
                    AssingKey(msg.SourceId, msg.GetParam("person_id"));
                    break;
                case IntellectEvents.UPDATE_KEY:
                    UpdateKey(msg.SourceId, msg.GetParam("person_id"));
                    break;
                case IntellectEvents.CANCEL_KEY:
                    // Cancel builds a bare encoder holding only the platform id, so it is sent
                    // even when no such encoder is configured.
                    send(SaltoEncoder.CMD_CANCEL_KEY, new SaltoEncoder { IntellectId = msg.SourceId }, msg.GetParam("person_id"));
                    break;
            }
        }

        internal void AssingKey(string encoderId, string saltoUserId)
        {
            send(SaltoEncoder.CMD_ASSIGN_KEY, find(encoderId), saltoUserId);
        }

        internal void UpdateKey(string encoderId, string saltoUserId)
        {
            send(SaltoEncoder.CMD_UPDATE_KEY, find(encoderId), saltoUserId);
        }

        internal void Clear()
        {
            // A new list rather than a cleared one. ParseRows appends, so rows from several calls
            // accumulate until the next Clear.
            _server = new List<SaltoEncoder>();
        }

        internal void ParseRows(List<SaltoRow> rows)
        {
            _server.AddRange(rows.Select(r => new SaltoEncoder { EncoderId = field(r, SaltoEncoder.TAG_ENCODER_ID), IpAddress = field(r, SaltoEncoder.TAG_IP_ADDRESS) }));
        }

        /// <summary>Create messages for the server's encoders that no SALTO_ENCODER object stands for yet.</summary>
        internal Msg[] GetAutoConfigList(string rootId)
        {
            lock (_objects)
                return _server.Where(s => !_objects.Values.Any(o => o.EncoderId == s.EncoderId))
                    .Select(s => Utils.CreateCreateMessage(rootId, SaltoObjects.ENCODER, rootId, new Dictionary<string, string>
                        { { "name", s.EncoderId }, { "salto_id", s.EncoderId }, { "ip_address", s.IpAddress } })).ToArray();
        }

        public void ProcessResponse(CommandArgs cmdArgs)
        {
            Msg done;
            // The reply is paired with the oldest queued command, so there must be a queued entry
            // for every response.
            lock (_sent) done = _sent.Dequeue();
            if (!SaltoException.IsException(cmdArgs))
            {
                var k = KeyDone;
                // A reply without a command name still consumes its queued entry but raises
                // nothing.
                if (cmdArgs.CmdName != string.Empty && k != null) k(this, new ContainingEventArgs<Msg>(done));
                return;
            }
            var e = new SaltoException(cmdArgs.CmdParam);
            var h = ServerException;
            // The text passed on is "code - message" from the server's exception.
            if (h != null) h(this, new SaltoCommandExceptionArgs(cmdArgs.CmdName, String.Format("{0} - {1}", e.Code, e.Message)));
        }

        private SaltoEncoder find(string intellectId)
        {
            SaltoEncoder enc;
            // An unknown id is logged and gives null, and send then raises nothing.
            lock (_objects) _objects.TryGetValue(intellectId, out enc);
            if (enc == null) Salto.Log.WarnFormat("Encoder {0} not found", intellectId);
            return enc;
        }

        private void send(string command, SaltoEncoder enc, string saltoUserId)
        {
            var h = SendCommand;
            // Returning before the enqueue keeps _sent holding only commands that were actually
            // raised.
            if (enc == null || h == null) return;
            // Any command other than assign or update is reported as CANCEL_KEY.
            var done = Utils.CreateMsg(SaltoObjects.ENCODER, enc.IntellectId, command == SaltoEncoder.CMD_ASSIGN_KEY ? IntellectEvents.ASSIGN_KEY
                : command == SaltoEncoder.CMD_UPDATE_KEY ? IntellectEvents.UPDATE_KEY : IntellectEvents.CANCEL_KEY, DateTime.Now);
            done.SetParam("person_id", saltoUserId);
            lock (_sent) _sent.Enqueue(done);
            // With Timeout 30, the reply is awaited for (30 + 10) * 1000 = 40000 ms.
            var inp = new InEncoder { ExtUserId = saltoUserId, EncoderId = enc.EncoderId, Timeout = enc.Timeout };
            // An encoder waits for the key up to its timeout before it answers.
            h(this, new CommandArgs(command, SHIP.CreateNewParamNode(inp.GetParams())) { ReceiveTimeout = (enc.Timeout + 10) * 1000 });
        }

        private static string field(SaltoRow row, string name)
        {
            string value;
            // A row without the field yields an empty string.
            return row.Fields.TryGetValue(name, out value) ? value : string.Empty;
        }
    }
}
