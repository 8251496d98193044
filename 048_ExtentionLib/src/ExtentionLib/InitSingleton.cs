/*
 * Performs one-time setup behind a static flag: resource localization, then dump collection.
 */
using DebugForm;
using ITV.LocalizationForm;

namespace ExtentionLib
{
    internal static class InitSingleton
    {
        #region Fields

        private static bool _inited = false;

        #endregion

        #region Methods

        internal static void Init()
        {
            if (!_inited)
            {
                UILocalizer.Get(). LocalizeResource(typeof(Properties.Resources));      
                Utility.EnableDumpCollector();

                // Set only after both calls, so an exception leaves it false and a later Init
                // repeats them.
                _inited = true;
            }
        }

        #endregion
    }
}
