/*
 * Builds a MySQL connection string from the shared Parameters. ValidateParams requires a non-blank
 * database name and server, and a port that converts to an unsigned integer, so
 * BuildConnectionString can read the port with uint.Parse. User and password are passed through
 * unless integrated security was chosen.
 */
using System.Linq;

using MySql.Data.MySqlClient;


using BrileDex.Constants;

namespace BrileDex.DataProviders
{
    class MySqlProvider : DataProvider
    {
        internal MySqlProvider() : base(DBMS.MySQL, MySqlClientFactory.Instance) { }

        protected override void ValidateParams()
        {
            Parameters.Validate(ValidateRules.All, Params.DB_NAME, Params.DB_SERVER);

            // Validate<uint> also checks that the key exists, so a missing port fails validation
            // rather than defaulting; values such as "-1" or "abc" are reported as invalid.
            Parameters.Validate<uint>(Params.DB_PORT);
        }

        protected override string BuildConnectionString()
        {
            var connectionStringBuilder = new MySqlConnectionStringBuilder();

            // если указан пользователь и не указан пароль, используем интегрированную аутентификацию
            // (MySql.Data throws on any IntegratedSecurity assignment off Windows, so only true is set)
            if (Parameters.ContainsKey(Params.DB_USER) && !string.IsNullOrWhiteSpace(Parameters[Params.DB_USER]) &&
                    Parameters.ContainsKey(Params.DB_PASS) &&
                    string.IsNullOrWhiteSpace(Parameters[Params.DB_PASS]))
                connectionStringBuilder.IntegratedSecurity = true;

            if (!connectionStringBuilder.IntegratedSecurity)
            {
                // Outside integrated security, the user and password are copied whenever their
                // keys exist, even if blank.
                if (Parameters.ContainsKey(Params.DB_USER)) connectionStringBuilder.UserID = Parameters[Params.DB_USER];
                if (Parameters.ContainsKey(Params.DB_PASS)) connectionStringBuilder.Password = Parameters[Params.DB_PASS];
            }

            connectionStringBuilder.Server = Parameters[Params.DB_SERVER];

            connectionStringBuilder.Database = Parameters[Params.DB_NAME];
            if (Parameters.ContainsKey(Params.DB_PORT))
            {
                connectionStringBuilder.Port = uint.Parse(Parameters[Params.DB_PORT]);
            }
            return connectionStringBuilder.ConnectionString;
        }
    }
}
