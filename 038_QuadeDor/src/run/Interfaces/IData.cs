namespace QuadeDor.run.Interfaces
{
    /// <summary>A telegram bound to one port of the lift system, in its wire form.</summary>
    internal interface IData<TData, TPort>
    {
        TPort Port { get; set; }
        TData Serialize();
    }
}
