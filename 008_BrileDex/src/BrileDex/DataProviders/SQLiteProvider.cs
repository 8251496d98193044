/*
 * Points an SQLite version 3 connection at the database file named by DB_NAME, which validation
 * accepts only if it has a file extension and already exists.
 */
using System;
using System.Data.SQLite;
using System.IO;


using BrileDex.Constants;

namespace BrileDex.DataProviders
{
    class SQLiteProvider : DataProvider
    {
        internal SQLiteProvider() : base(DBMS.SQLite, SQLiteFactory.Instance) { }

        protected override void ValidateParams()
        {
            Parameters.Validate<string>(
                p => !string.IsNullOrEmpty(Path.GetExtension(p)) && File.Exists(p),
                Params.DB_NAME);
        }

        protected override string BuildConnectionString()
        {
            // Only the file path and version are set; server, user, password and port parameters
            // play no part.
            var connectionStringBuilder = new SQLiteConnectionStringBuilder
            {
                DataSource = Parameters[Params.DB_NAME],
                Version = 3
            };

            return connectionStringBuilder.ConnectionString;
        }
    }
}
