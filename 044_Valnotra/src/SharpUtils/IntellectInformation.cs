/*
 * Reads parameter counts out of a Msg by naming convention. For a base name such as zone,
 * ExtendedParamsDataInfo reads zone_ex_params_count, and FixedParamsDataInfo also reads
 * zone_params_count. Both types can only be built through their static GetInfoFromMessage
 * factories, since the constructors are protected or private. When a checked key is missing, the
 * factory throws ArgumentException instead of returning an object.
 */
using System;
using ITV.Misc;

namespace SharpUtils
{
    internal class ExtendedParamsDataInfo
    {
        internal readonly int ExParamsCount;

        protected ExtendedParamsDataInfo(int exParamsCount)
        {
            this.ExParamsCount = exParamsCount;
        }

        internal static ExtendedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            String paramNameExParamsCount = String.Format("{0}_ex_params_count", baseParamName);

            if (!message.IsExists(paramNameExParamsCount))
            {
                throw new ArgumentException("MDL parser version too old!");
            }

            return new ExtendedParamsDataInfo(message.GetParamAsInt32(paramNameExParamsCount));
        }
    }

    internal sealed class FixedParamsDataInfo : ExtendedParamsDataInfo
    {
        internal readonly int FixedParamsCount;

        private FixedParamsDataInfo(int fixedParamsCount, int exParamsCount)
            : base(exParamsCount)
        {
            this.FixedParamsCount = fixedParamsCount;
        }

        /// <summary>
        /// Static, so the class named in the call decides which factory runs; new only marks that
        /// this one hides the base version with the same signature.
        /// </summary>
        internal static new FixedParamsDataInfo GetInfoFromMessage(Msg message, string baseParamName)
        {
            String paramNameParamsCount = String.Format("{0}_params_count", baseParamName);
            String paramNameExParamsCount = String.Format("{0}_ex_params_count", baseParamName);

            if (!message.IsExists(paramNameParamsCount))
            {
                throw new ArgumentException("MDL parser version too old!");
            }

            return new FixedParamsDataInfo
            (
                message.GetParamAsInt32(paramNameParamsCount), 
                message.GetParamAsInt32(paramNameExParamsCount)
            );
        }



    }
}
