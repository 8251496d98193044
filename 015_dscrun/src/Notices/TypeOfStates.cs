/*
 * Four state kinds with the explicit values 0 to 3.
 */
namespace dsc.run.Notices
{
    internal enum TypeOfStates
    {
        OFF = 0,
        ON = 1,
        TRIG = 2,
        OTHER = 3
    }
}
