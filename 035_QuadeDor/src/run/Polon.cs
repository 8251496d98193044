/*
 * Message handler that owns the serial port and a table of configured objects keyed by (type, id).
 * Root INIT or SET_PARAMS messages build the port from the port and baud parameters and open it.
 * Other objects are added, replaced or removed on INIT, SET_PARAMS and DELETE. Port events fan out
 * under a lock on the table: each packet and each link change goes to every stored item, which
 * decides itself whether to send anything.
 */
using System;
using System.Collections.Generic;
using ITV.Misc;
using SharpHandlers;

namespace QuadeDor.run
{
    class Polon : IntellectMessageHandler
    {
        public override void Release()
        {
        }

        public Polon(string id)
            : base(id)
        {
            m_coreId = id;
            m_storage = new System.Collections.Generic.Dictionary<System.Collections.Generic.KeyValuePair<string, string>, PolonItem>(10000);
        }

        private void logError(string errorText)
        {
            Msg msg = new Msg(PolonObjects.Root, m_coreId, PolonEvents.FailureMessage, string.Format("{0}<{1}>", "param0", errorText));
            SendMsg(ref msg);
        }

        public override void OnMessage(ref ITV.Misc.Msg msg)
        {
            if (msg.Action == "INIT" || msg.Action == "SET_PARAMS")
            {
                if (msg.SourceType == PolonObjects.Root)
                {
                    // SET_PARAMS on the root relies on m_port having been created by an earlier
                    // root INIT. The handlers are detached before Close, so the link-down raised
                    // inside Close reaches no item.
                    if (msg.Action == "SET_PARAMS")
                    {
                        m_port.LinkOnChange -= linkChange;
                        m_port.ReceivedPacket -= packetReceived;
                        m_port.Close();
                    }
                    m_port = new PolonComPort(
                        msg.GetParamAsInt32(PolonParams.Port),
                        msg.GetParamAsInt32(PolonParams.Baud));
                    m_port.LinkOnChange += linkChange;
                    m_port.ReceivedPacket += packetReceived;
                    m_port.Open();
                    return;
                }
            }

            PolonItem pmItem;
            bool found = m_storage.TryGetValue(new KeyValuePair<string, string>(msg.SourceType, msg.SourceId), out pmItem);
            // A second INIT for the same (type, id) keeps the first item and reports a
            // FAILURE_MESSAGE from the root object instead.
            if (msg.Action == "INIT" && found)
            {
                logError(
                    string.Format("Duplicate address: type {0}, id {1}", msg.SourceType,
                                  msg.SourceId));
                return;
            }
            // Replacing the item rebuilds its address from the new parameters. SET_PARAMS or
            // DELETE for an unknown key does nothing.
            if (msg.Action == "SET_PARAMS" && found)
            {
                lock (m_storage)
                {
                    m_storage[new KeyValuePair<string, string>(msg.SourceType, msg.SourceId)] = new PolonItem(MessageSender, msg);
                }
            }
            else if (msg.Action == "INIT" && !found)
            {
                lock (m_storage)
                {
                    m_storage.Add(new KeyValuePair<string, string>(msg.SourceType, msg.SourceId), new PolonItem(MessageSender, msg));
                }
            }
            else if (msg.Action == "DELETE" && found)
            {
                lock (m_storage)
                {
                    m_storage.Remove(new KeyValuePair<string, string>(msg.SourceType, msg.SourceId));
                }
            }
        }

        private void packetReceived(object sender, ReceivePacketInfo e)
        {
            lock (m_storage)
            {
                // Items are not filtered here; each ProcessPacket compares addresses itself, so
                // every item sees every packet.
                var it = m_storage.GetEnumerator();
                while (it.MoveNext())
                {
                    it.Current.Value.ProcessPacket(e.Packet);
                }
            }
        }

        private void linkChange(object sender, System.EventArgs e)
        {
            lock (m_storage)
            {
                var it = m_storage.GetEnumerator();
                while (it.MoveNext())
                {
                    it.Current.Value.ProcessEvent(m_port.IsLinkOn ? PolonEvents.LinkOk : PolonEvents.NoLink);
                }
            }
        }

        private string m_coreId;
        //key - pair of type code and id
        private System.Collections.Generic.Dictionary<System.Collections.Generic.KeyValuePair<string, string>, PolonItem> m_storage;
        private PolonComPort m_port;
    }
}
