/*
 * Reads parameter counts from a Msg under names built from a base name plus a suffix. The base
 * class reads only the extended count. FixedParamsDataInfo reads both the fixed and extended
 * counts. Both throw ArgumentException when the count they first look up is absent.
 */
using System;
using ITV.Misc;

namespace SharpUtils
{
    internal class ExtendedParamsDataInfo
    {
        internal readonly int ExParamsCount;

        /// <summary>
        /// Protected so instances come only from the GetInfoFromMessage factories.
        /// </summary>
        protected ExtendedParamsDataInfo(int exParamsCount)
        {
            ExParamsCount = exParamsCount;
        }

        internal static ExtendedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            var exParamsCountParamName = $"{baseParamName}_ex_params_count";
            if (!message.IsExists(exParamsCountParamName))
                throw new ArgumentException("MDL parser version too old!");

            var exParamsCount = message.GetParamAsInt32(exParamsCountParamName);
            return new ExtendedParamsDataInfo(exParamsCount);
        }
    }

    internal sealed class FixedParamsDataInfo : ExtendedParamsDataInfo
    {
        internal readonly int FixedParamsCount;

        private FixedParamsDataInfo(int fixedParamsCount, int exParamsCount) : base(exParamsCount)
        {
            FixedParamsCount = fixedParamsCount;
        }

        /// <summary>
        /// Hides rather than overrides the base factory. Static calls bind by the class name
        /// written, so ExtendedParamsDataInfo.GetInfoFromMessage never yields the derived type.
        /// </summary>
        internal new static FixedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            var fixedParamsCountParamName = $"{baseParamName}_params_count";
            if (!message.IsExists(fixedParamsCountParamName))
                throw new ArgumentException("MDL parser version too old!");

            var fixedParamsCount = message.GetParamAsInt32(fixedParamsCountParamName);
            // Only the fixed count's presence was checked before this extended count is read.
            var exParamsCount = message.GetParamAsInt32($"{baseParamName}_ex_params_count");

            return new FixedParamsDataInfo(fixedParamsCount, exParamsCount);
        }
    }
}
