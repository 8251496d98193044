/*
 * Names the message parameters Handler reads; CONN_STRING carries a Base64-encoded connection
 * string.
 */
namespace DbImport2.DbImport2Run
{
    /// <summary>
    /// Параметры оборудования.
    /// </summary>
    internal static class DbImport2Params
    {
        internal const string CONN_STRING = "conn_string";
        internal const string PHOTO_BASE64 = "photo_base64";
    }
}
