/*
 * Indicator states: 0 is off, 1 is on and 2 is flashing.
 */
namespace dsc.run.Protocol.IT100
{
    internal enum LEDsStatus
    {
        Off = 0, On = 1, Flashing = 2,
    }
}
