namespace DbImport2.DbImport2Run
{
    /// <summary>
    /// Виды команд, приходящих из TreeForm.exe.
    /// </summary>
    internal static class DbImport2Types
    {
        /// <summary>
        /// Object type identifier; the value is the same literal as the name.
        /// </summary>
        internal const string DB_IMPORT2 = "DB_IMPORT2";
    }
}
