/*
 * Represents one configured object: it keeps the object's type, id and address from its
 * configuration message and turns serial packets and link changes into messages sent as that
 * object. Polon hands every received packet to every item. ProcessPacket builds the packet's
 * address and sends the mapped event only when the addresses match, while discard packets go by
 * PPK alone.
 */
namespace QuadeDor
{
    public class PolonItem
    {
        private string m_type;
        private string m_coreId;
        private PolonAddress m_addr;
        private SharpHandlers.IMessageSender m_sender;

        public void Discard(int ppk)
        {
            if (m_addr.GetPPK == ppk)
            {
                ITV.Misc.Msg msg = new ITV.Misc.Msg(m_type, m_coreId, QuadeDor.run.PolonEvents.Discard, string.Empty);
                m_sender.SendMsg(ref msg);
            }
        }

        public void ProcessEvent(string Event)
        {
            ITV.Misc.Msg msg = new ITV.Misc.Msg(m_type, m_coreId, Event, string.Empty);
            m_sender.SendMsg(ref msg);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PolonItem(SharpHandlers.IMessageSender sender, ITV.Misc.Msg msg)
        {
            m_type = msg.SourceType;
            m_coreId = msg.SourceId;
            m_addr = new PolonAddress(msg);
            m_sender = sender;
        }

        public void ProcessPacket(QuadeDor.run.PacketData packet)
        {
            PolonAddress addr = new PolonAddress(packet);
            string evId = QuadeDor.run.Utils.GetEventById(packet.TypeEvent);
            ITV.Misc.Msg msg = new ITV.Misc.Msg(m_type, m_coreId, evId, string.Format("{0}<{1}>", "param0", packet.Text));
            // A discard packet goes to every item of the packet's PPK, before any full address check.
            if (packet.TypeEvent == QuadeDor.run.ProtocolEvents.Discard)
            {
                Discard(addr.GetPPK);
            }
            else if (m_addr.IsEqual(addr))
            {
                // An event code missing from the map gives an empty name, and then nothing is sent
                // even when the addresses match.
                if (!string.IsNullOrEmpty(evId))
                {
                    m_sender.SendMsg(ref msg);
                }
            }
        }
    }
}
