/*
 * Holds the five numeric parts of an object address (PPK, line, device, in/out, zone) and decides
 * whether a packet address hits a configured object. One constructor copies the raw fields of a
 * parsed packet. The other reads them from a configuration message, adds a per-type line shift
 * and, for the CIN, POUT and RELAY types, folds the device number into the line. IsEqual is called
 * on the configured address with the packet address as its argument, and it accepts on the first
 * of its five matching rules that holds.
 */
namespace QuadeDor
{
    public class PolonAddress
    {
        private int m_ppk;
        private int m_line;
        private int m_device;
        private int m_inout;
        private int m_zone;

        public bool IsKindOf(PolonAddress address)
        {
            return true;
        }

        /// <summary>
        /// Сравнить входящие события с адресами объектов
        /// </summary>
        public bool IsEqual(PolonAddress address)
        {
            #region Пришла информация о существующей зоне охраны
            if (((m_ppk == address.m_ppk) && (m_zone == address.m_zone)) && ((address.m_zone > 0) && (address.m_line > 1)))
            {
                return true;
            }
            #endregion
            #region Пришла информация о зоне некоторого ППК, а для объекта адрес зоны не определен
            if (((m_ppk == address.m_ppk) && (m_zone == address.m_zone)) && ((m_line <= 1) && (address.m_line <= 1)))
            {
                return true;
            }
            #endregion
            #region Совпали PPK и Line - левый/центральный сегмент объекта охраны
            // The > 20000 test is on the configured line, which reaches that range through a shift
            // of 20000 or more from GetLineShiftByType. Device and in/out are not compared.
            if (((m_ppk == address.m_ppk) && (m_line == address.m_line)) && (m_line > 20000))
            {
                return true;
            }
            #endregion
            #region Совпали PPK и Line + адрес ведомого устройства - левый/центральный сегмент объекта охраны
            if (((m_ppk == address.m_ppk) && (m_line == address.m_line) && (address.m_line > 0)) &&
                ((m_device == address.m_device) && (address.m_device > 0)) && (address.m_inout == 0))
            {
                return true;
            }
            #endregion
            #region Совпали PPK + Line + device + io - правый сегмент объекта охраны (выход)
            if (((m_ppk == address.m_ppk) && (m_line == address.m_line) && (m_device == address.m_device)) &&
                ((m_inout == address.m_inout) && (address.m_device > 0) && (address.m_inout > 0) && (address.m_line > 0)))
            {
                return true;
            }
            #endregion
            return false;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PolonAddress(QuadeDor.run.PacketData data)
        {
            m_ppk = data.PPK;
            m_line = data.Line;
            m_device = data.Element;
            m_inout = data.LocNumInOut;
            m_zone = data.Zone;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PolonAddress(ITV.Misc.Msg msg)
        {
            // A parameter missing from the message yields 0 (Utils.InvAddr).
            m_ppk = QuadeDor.run.Utils.GetPmInt(msg, QuadeDor.run.PolonParams.PPKAddr);
            m_line = QuadeDor.run.Utils.GetPmInt(msg, QuadeDor.run.PolonParams.LineAddr);
            m_line += QuadeDor.run.Utils.GetLineShiftByType(msg.SourceType);
            m_device = QuadeDor.run.Utils.GetPmInt(msg, QuadeDor.run.PolonParams.DevAddr);
            m_inout = QuadeDor.run.Utils.GetPmInt(msg, QuadeDor.run.PolonParams.InOutAddr);
            m_zone = QuadeDor.run.Utils.GetPmInt(msg, QuadeDor.run.PolonParams.ZoneAddr);
            if (QuadeDor.run.Utils.IsIOObject(msg.SourceType))
            {
                m_line += m_device;
                m_device = 0;
            }
        }

        public int GetPPK { get { return m_ppk; } }
        public int GetLine { get { return m_line; } }
        public int GetDevice { get { return m_device; } }
        public int GetInOut { get { return m_inout; } }
        public int GetZone { get { return m_zone; } }
    }
}
