/*
 * Reads parameter counts that a Msg carries for a named block. For base name "user" the extended
 * count is "user_ex_params_count" and the fixed count is "user_params_count".
 * ExtendedParamsDataInfo holds only the extended count; FixedParamsDataInfo adds the fixed one and
 * hides the base factory with its own. The constructors are not public, so instances come from
 * these factories.
 */
using System;
using System.Dynamic;

using ITV.Misc;

namespace SharpUtils
{
    #region Классы для доступа к полям служебного блока сообщений iNTELLECT

    /// <summary>
    /// Доступ к полям служебного блока сообщения iNTELLECT
    /// </summary>
    class ExtendedParamsDataInfo
    {
        internal readonly Int32 ExParamsCount;

        protected ExtendedParamsDataInfo(Int32 exParamsCount)
        {
            this.ExParamsCount = exParamsCount;
        }

        internal static ExtendedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            var exParamsCountParamName = string.Format("{0}_ex_params_count", baseParamName);
            // A message lacking the count parameter is rejected with ArgumentException.
            if (!message.IsExists(exParamsCountParamName))
                throw new ArgumentException("MDL parser version too old!");

            var exParamsCount = message.GetParamAsInt32(exParamsCountParamName);
            return new ExtendedParamsDataInfo(exParamsCount);
        }
    }

    sealed class FixedParamsDataInfo : ExtendedParamsDataInfo
    {
        internal readonly Int32 FixedParamsCount;

        private FixedParamsDataInfo(Int32 fixedParamsCount, Int32 exParamsCount) : base(exParamsCount)
        {
            this.FixedParamsCount = fixedParamsCount;
        }

        internal new static FixedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            var fixedParamsCountParamName = string.Format("{0}_params_count", baseParamName);
            // Only the fixed count's presence is checked; the extended count is then read
            // directly.
            if (!message.IsExists(fixedParamsCountParamName))
                throw new ArgumentException("MDL parser version too old!");

            var fixedParamsCount = message.GetParamAsInt32(fixedParamsCountParamName);
            var exParamsCount = message.GetParamAsInt32(string.Format("{0}_ex_params_count", baseParamName));

            return new FixedParamsDataInfo(fixedParamsCount, exParamsCount);
        }
    }
    #endregion
}
