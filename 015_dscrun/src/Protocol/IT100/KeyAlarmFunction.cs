/*
 * Key alarm kinds numbered 1 to 3; none has the value 0.
 */
namespace dsc.run.Protocol.IT100
{
    internal enum KeyAlarmFunction
    {
        FIRE = 1,
        AMBULANCE = 2,
        PANIC = 3,
    }
}
