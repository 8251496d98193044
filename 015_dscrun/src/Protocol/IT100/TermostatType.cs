/*
 * Thermostat kinds with values 0 and 1, named C and H.
 */
namespace dsc.run.Protocol.IT100
{
    internal enum TermostatType
    {
        C = 0, H = 1,
    }
}
