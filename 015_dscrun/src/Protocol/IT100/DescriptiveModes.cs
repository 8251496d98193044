/*
 * Descriptive arming modes, numbered 0 to 4 from away to night.
 */
namespace dsc.run.Protocol.IT100
{
    internal enum DescriptiveModes
    {
        AWAY = 0, STAY = 1, AWAY_NO_DELAY = 2, STAY_NO_DELAY = 3, NIGHT = 4,
    }
}
