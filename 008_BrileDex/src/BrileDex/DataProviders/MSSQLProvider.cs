/*
 * Builds a SQL Server connection string from the shared Parameters. ValidateParams requires a
 * non-empty database name and server. BuildConnectionString chooses between Windows integrated
 * login and SQL login, then sets the data source and catalog.
 */
using System;
using System.Data.SqlClient;
using System.Linq;


using BrileDex.Constants;

namespace BrileDex.DataProviders
{
    class MSSQLProvider : DataProvider
    {
        internal MSSQLProvider() : base(DBMS.MSSQL, SqlClientFactory.Instance) { }        

        protected override void ValidateParams()
        {
            Parameters.Validate(ValidateRules.All, Params.DB_NAME, Params.DB_SERVER);
        }

        protected override string BuildConnectionString()
        {
            var connectionStringBuilder = new SqlConnectionStringBuilder
            {
                // если пользователь не указан, либо указан без пароля, используем интегрированную аутентификацию
                IntegratedSecurity = !Parameters.ContainsKey(Params.DB_USER) || String.IsNullOrWhiteSpace(Parameters[Params.DB_USER]) ||
                    Parameters.ContainsKey(Params.DB_PASS) && String.IsNullOrWhiteSpace(Parameters[Params.DB_PASS])
            };

            // With integrated security no user or password is written into the connection string.
            if (!connectionStringBuilder.IntegratedSecurity)
            {
                connectionStringBuilder.UserID = Parameters[Params.DB_USER];
                connectionStringBuilder.Password = Parameters[Params.DB_PASS];
            }

            // A port is appended only when it parses to a positive number and the server text has
            // no comma of its own. Server "db01" with port "1433" becomes "db01,1433", while
            // "db01,1500" or a non-numeric port leaves the server text unchanged.
            var port = 0;
            if (Parameters.ContainsKey(Params.DB_PORT) && !string.IsNullOrWhiteSpace(Parameters[Params.DB_PORT]))
            {
                int.TryParse(Parameters[Params.DB_PORT], out port);
            }
            var serverName = port > 0 && !Parameters[Params.DB_SERVER].Contains(",")
                ? string.Format("{0},{1}", Parameters[Params.DB_SERVER], Parameters[Params.DB_PORT])
                : Parameters[Params.DB_SERVER];

            connectionStringBuilder.DataSource = serverName;
            connectionStringBuilder.InitialCatalog = Parameters[Params.DB_NAME];

            return connectionStringBuilder.ConnectionString;
        }
    }
}
