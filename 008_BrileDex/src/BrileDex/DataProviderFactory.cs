/*
 * Turns a parameter map into a ready provider. The dbms entry is validated and parsed into the
 * enum, and the matching provider subclass is chosen. Initialize is called before returning, so
 * the provider already has its connection string.
 */
namespace BrileDex
{
    using System;
    using System.Collections.Generic;

    internal class DataProviderFactory
    {
        internal DataProvider CreateProvider(IReadOnlyDictionary<string, string> parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException("parameters");

            parameters.Validate<Constants.DBMS>("dbms");

            DataProvider result;
            
            Constants.DBMS dbms = (Constants.DBMS)Enum.Parse(typeof(Constants.DBMS), parameters["dbms"]);

            switch (dbms)
            {
                case Constants.DBMS.SQLite: result = new DataProviders.SQLiteProvider(); break;

                case Constants.DBMS.MySQL: result = new DataProviders.MySqlProvider(); break;

                case Constants.DBMS.MSSQL: result = new DataProviders.MSSQLProvider(); break;

                // Reached only for a defined DBMS member that has no case above.
                default: throw new NotSupportedException(string.Format("DBMS {0} is not supported", dbms));
            }

            result.Initialize(parameters);

            return result;
        }

    }
}
