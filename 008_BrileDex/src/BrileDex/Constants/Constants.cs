namespace BrileDex.Constants
{
    /// <summary>Database kinds the "dbms" parameter names.</summary>
    enum DBMS { SQLite, MySQL, MSSQL }

    /// <summary>NOTICE_CODE of a NOTICE event.</summary>
    enum NoticeCode { Info, Error }

    static class Messages
    {
        internal const string NOTICE = "NOTICE";
    }
}
