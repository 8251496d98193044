/*
 * Loads the 100 localized texts named SetUp00 to SetUp99 once, keyed 0 to 99. GetSetUpString
 * returns the text for a value, so 7 gives SetUp07's text, and any value above 99 gives "-".
 */
using QuadeDor.fenvabex_run.Properties;
using System.Collections.Generic;
using System.Text;

namespace QuadeDor
{
    internal static class FenvabexSetUpTextHelper
    {
        private static Dictionary<byte, string> _sync;

        static FenvabexSetUpTextHelper()
        {
            _sync = new Dictionary<byte, string>();
            for (byte i = 0; i <= 99; i++)
            {
                _sync.Add(i, Resources.ResourceManager.GetString(string.Format("SetUp{0:D2}", i)));
            }
        }

        internal static string GetSetUpString(byte value)
        {
            if (value <= 99)
                return _sync[value];
            return "-";
        }
    }
}
