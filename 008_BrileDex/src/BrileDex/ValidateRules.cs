namespace BrileDex
{
    /// <summary>What ParamExtensions.Validate checks for each named parameter.</summary>
    [System.Flags]
    internal enum ValidateRules
    {
        Exists = 1,
        ParamIsNotEmpty = 2,
        All = Exists | ParamIsNotEmpty
    }
}
