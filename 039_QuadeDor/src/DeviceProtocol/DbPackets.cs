using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuadeDor.BitUtils;
using SharpUtils;

namespace QuadeDor.DeviceProtocol
{
    /// <summary>Request types of the employee bindings.</summary>
    internal enum TableType
    {
        ModePersonalParams = 12,
        APersonalParams = 13,
    }

    /// <summary>Database writes: clear, rule, rule day, binding, employee (request types below).</summary>
    internal class PktDbInsert : PktDb
    {
        internal const int RT_CLEAR = 0;
        internal const int RT_RULE = 7;
        internal const int RT_AP_RULE = 11;

        /// <summary>Clears the controller database.</summary>
        internal PktDbInsert() : base(RT_CLEAR)
        {
            _data = ProtocolUtils.ToByteArray(ReqType, true).ToList();
        }

        /// <summary>A rule named name (null: the full-access rule) for a time zone with its DRA flags.</summary>
        internal PktDbInsert(int reqType, string tzId, string name, int dra) : base(reqType)
        {
            List<byte> data = ProtocolUtils.ToByteArray(ReqType, true).ToList();
            data.AddRange(Encoding.UTF8.GetBytes((name ?? "ITVFullAccess") + "\0" + tzId + "\0"));
            data.AddRange(ProtocolUtils.ToByteArray(dra, true));
            _data = data;
        }

        internal PktDbInsert(int ruleId, byte day, List<Timezone.Interval> intervals, bool bidirection) : base(RULE_MODIFY)
        {
            _data = getRuleModifyData(ruleId, day, intervals, bidirection);
        }

        internal PktDbInsert(int reqType, int firstId, int secondId) : base(reqType)
        {
            _data = getBindData(firstId, secondId);
        }

        internal PktDbInsert(TableType type, int firstId, int secondId) : this((int)type, firstId, secondId)
        {
        }

        internal PktDbInsert(User user, byte wiegandTypeByte, bool includeDay) : base(PktDbModify.RT_EMP_MODIFY)
        {
            _data = getUserData(user, wiegandTypeByte, includeDay, -1);
        }
    }

    internal class PktDbRemove : PktDb
    {
        internal const int RT_EMP_REMOVE = 16;
        internal const int RT_RULE_REMOVE = 17;
        internal const int RT_RULE_DAY_REMOVE = 18;
        internal const int RT_AP_RULE_REMOVE = 19;

        internal PktDbRemove(int employeeId) : base(RT_EMP_REMOVE)
        {
            _data = removeObj(employeeId);
        }

        internal PktDbRemove(Mode mode, byte day) : base(RT_RULE_DAY_REMOVE)
        {
            _data = getBindData(mode.DataBaseID, day);
        }

        /// <summary>TZRemoved removes the mode's rule; APRemoved unbinds the device apId from it.</summary>
        internal PktDbRemove(ChangesType change, Mode mode, int apId)
            : base(change == ChangesType.APRemoved ? RT_AP_RULE_REMOVE : RT_RULE_REMOVE)
        {
            _data = change == ChangesType.APRemoved ? getBindData(apId, mode.DataBaseID) : removeObj(mode.DataBaseID);
        }
    }

    /// <summary>
    /// Reads rows of a table (command 0x74). Reply: error code, table, total count, then rows
    /// (each a big-endian length counting itself, then the row).
    /// </summary>
    internal class PktDbSelect : PktBase
    {
        internal enum Tables
        {
            APData = 1,
            APList = 2,
            EmpList = 3,
            EmpData = 4,
        }

        internal PktDbSelect(Tables table, int from, int count) : base(0x74, PacketType.Request)
        {
            add((int)table, from, count);
        }
    }
}
