namespace DbImport2.DbImport2Run
{
    /// <summary>
    /// "Внешние" события оборудования. 
    /// </summary>
    internal static class DbImport2Events
    {
        /// <summary>
        /// Event action name; the value is the same literal as the identifier.
        /// </summary>
        internal const string SEND_FILE = "SEND_FILE";
    }
}
