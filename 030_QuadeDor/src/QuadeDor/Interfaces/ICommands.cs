namespace QuadeDor.Interfaces
{
    internal interface ICommands
    {
        /// <summary>
        /// Returns the message built by this command.
        /// </summary>
        DRAREREX.Misc.Msg Send();
    }
}
