/*
 * Reads the count of extended parameters for one base name from a Msg, and throws
 * ArgumentException when the message has no such count field.
 */
using System;
using ITV.Misc;

namespace SharpUtils
{
    internal class ExtendedParamsDataInfo
    {
        internal readonly int ExParamsCount;
        
        /// <summary>
        /// Protected so FixedParamsDataInfo can set this count through its own constructor.
        /// </summary>
        protected ExtendedParamsDataInfo(int exParamsCount)
        {
            ExParamsCount = exParamsCount;
        }

        internal static ExtendedParamsDataInfo GetInfoFromMessage(Msg message,  string baseParamName)
        {
            // For base name "x" the field read is "x_ex_params_count".
            string paramName = $"{baseParamName}_ex_params_count";
            if (!message.IsExists(paramName))
            {
                throw new System.ArgumentException("MDL parser version too old!");
            }

            return new ExtendedParamsDataInfo(message.GetParamAsInt32(paramName));
        }
    }
}
