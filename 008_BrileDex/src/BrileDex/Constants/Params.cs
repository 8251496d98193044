/*
 * Holds the string keys under which connection, synchronization and notice settings are looked up,
 * and the lists of user parameter names that are synchronized. ALL_USER_PARAMS merges the standard
 * and extended lists, dropping any duplicate name and keeping first-seen order.
 */
using System;
using System.Linq;

namespace BrileDex.Constants
{
    static class Params
    {
        internal const string DBMS = "dbms";

        internal const string DB_NAME = "db_name";
        internal const string DB_SERVER = "db_server";
        internal const string DB_USER = "db_user";
        internal const string DB_PASS = "db_pass";
        internal const string DB_PORT = "db_port";

        internal const string WITH_AUTO_ONLY = "auto_only";

        internal const string SYNC_IMG = "sync_img";
        internal const string IMG_DIR = "img_dir";

        internal const string TARGET_DEPARTMENT = "target_department";

        internal const String NOTICE_CODE = "NOTICE_CODE";
        internal const String CAPTION = "CAPTION";
        internal const String MESSAGE = "MESSAGE";

        internal static readonly string[] STD_USER_SYNC_PARAMS = {
            "name", "is_locked", "begin", "expired", "facility_code", "card"
        };

        internal static readonly string[] EXT_USER_SYNC_PARAMS = {
            "external_id", "phone", "email", "comment", "visit_birthplace", "passport",
            "tabnum", "post", "started_at", "teleph_work", "auto_brand", "auto_number", "visit_reg",
        };

        /// <summary>
        /// Static field initializers run in textual order, so this line must stay below both source
        /// arrays; placed above them it would see null and throw during type initialization.
        /// </summary>
        internal static readonly string[] ALL_USER_PARAMS = STD_USER_SYNC_PARAMS.Union(EXT_USER_SYNC_PARAMS).ToArray();
    }
}
