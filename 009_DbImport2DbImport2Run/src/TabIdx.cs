namespace DbImport2.DbImport2Run
{
    /// <summary>Pages of tabControlSource, in the order the designer adds them.</summary>
    internal enum TabIdx
    {
        SqlServerDatabase,
        Excel,
        Csv
    }
}
