/*
 * Base for parameter descriptors: it holds byte size, description, group and optional units, and
 * formats raw bytes by calling the subclass's tryGetStringValue.
 */
using System.Collections.Generic;

namespace Protocol
{
    internal abstract class EventIOParamsBase
    {
        protected abstract bool tryGetStringValue(IReadOnlyList<byte> raw, out string result);

        internal string GetStringValue(IReadOnlyList<byte> raw)
        {
            string result;
            // On failure the subclass's marker text comes back as is, without units; on success
            // non-blank units follow after one space.
            if (!tryGetStringValue(raw, out result))
                return result;

            return string.IsNullOrWhiteSpace(Units) ? result : string.Format("{0} {1}", result, Units);
        }

        internal readonly int Size;
        internal readonly string Description;
        internal readonly ParamGroup Group;
        internal readonly string Units;

        protected EventIOParamsBase(int size, string description, string unit, ParamGroup group)
        {
            Size = size;
            Description = description;
            Units = unit;
            Group = group;
        }
    }
}
