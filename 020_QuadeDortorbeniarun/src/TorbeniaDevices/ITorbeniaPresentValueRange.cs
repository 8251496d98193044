namespace QuadeDor.torbenia_run.TorbeniaDevices
{
    /// <summary>The allowed range of a present value, checked on the value's text.</summary>
    internal interface ITorbeniaPresentValueRange
    {
        string MinValue { get; }
        string MaxValue { get; }
        bool IsValueInRange(string strValue);
    }
}
