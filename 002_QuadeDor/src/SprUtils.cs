/*
 * Builds two fixed access-level config commands once. Level 1 fills every slot of its time-zone
 * array with 1, and level 2 fills every slot with 2. Each array is SDK_ID_COUNT long and boxed to
 * object for the command's array field.
 */
using System.Linq;
using AplSDKCntrs;

namespace QuadeDor {
  static class SprUtils {
    static AplAccessLevelCfgCmd _levelDeniedCmd;
    static AplAccessLevelCfgCmd _levelAlwaysCmd;

    internal static AplAccessLevelCfgCmd LevelDeniedCmd { get { return _levelDeniedCmd; } }
    internal static AplAccessLevelCfgCmd LevelAlwaysCmd { get { return _levelAlwaysCmd; } }

    static SprUtils() {
      _levelDeniedCmd = new AplAccessLevelCfgCmd {
        ALNumber = 1,
        TZArray = Enumerable.Repeat((byte)1, (int)Utils.SDK_ID_COUNT).Cast<object>().ToArray()
      };
      _levelAlwaysCmd = new AplAccessLevelCfgCmd {
        ALNumber = 2,
        TZArray = Enumerable.Repeat((byte)2, (int)Utils.SDK_ID_COUNT).Cast<object>().ToArray()
      };
    }
  }
}
