/*
 * Declares one contract whose implementers build and return an ITV.Misc.Msg from Send.
 */
namespace QuadeDor.Interfaces
{
    internal interface ICommands
    {
        ITV.Misc.Msg Send();
    }
}
