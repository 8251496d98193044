/*
 * Base class for database-specific providers. A subclass supplies its DBMS and ADO.NET factory.
 * Initialize then stores the parameter map, lets the subclass validate it and build the connection
 * string. CheckConnection and Load each open a fresh connection from that string, so Initialize
 * must run before them. Load reads the newest user row per device and every card into a typed data
 * set.
 */
namespace BrileDex
{    
    using System;
    using System.Collections.Generic;
    using System.Data.Common;

    internal abstract class DataProvider
    {
        protected DataProvider(Constants.DBMS dbms, DbProviderFactory factory)
        {
            // Enum.IsDefined rejects numeric values cast to the enum that match no named member,
            // such as (DBMS)99.
            if (! Enum.IsDefined(typeof(Constants.DBMS), dbms))
                throw new ArgumentException("Unrecognized dmbs value", "dbms");
            if (factory == null)
                throw new ArgumentNullException("factory");

            DBMS = dbms;
            Factory = factory;
        }

        protected abstract void ValidateParams();
        protected abstract string BuildConnectionString();


        /// <summary>
        /// Only Initialize sets Parameters, so this stays false until Initialize has been called.
        /// </summary>
        protected bool IsInitialized { get { return Parameters != null; } }
        protected IReadOnlyDictionary<string, string> Parameters { get; private set; }


        internal Constants.DBMS DBMS { get; private set; }
        internal DbProviderFactory Factory { get; private set; }

        internal string ConnectionString { get; private set; }

        internal void Initialize(IReadOnlyDictionary<string, string> parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException("parameters");

            // Parameters is assigned before the abstract steps because subclasses read it there;
            // if ValidateParams throws, Parameters stays set but ConnectionString is left
            // unchanged.
            Parameters = parameters;
            
            ValidateParams();

            ConnectionString = BuildConnectionString();
        }

        internal void CheckConnection()
        {
            using (var connection = Factory.CreateConnection())
            {
                connection.ConnectionString = ConnectionString;

                connection.Open();
            }
        }

        internal BrileDexDataSet Load()
        {
            using (var connection = Factory.CreateConnection())
            using (var userAdapter = Factory.CreateDataAdapter())
            using (var cardAdapter = Factory.CreateDataAdapter())
            using (var userCmd = connection.CreateCommand())
            using (var cardCmd = connection.CreateCommand())
            {
                connection.ConnectionString = ConnectionString;

                connection.Open();

                userAdapter.SelectCommand = userCmd;
                cardAdapter.SelectCommand = cardCmd;

                // For each idDevice the inner query finds the highest id, and the join keeps only
                // that row, so a device with rows 3, 7 and 9 yields just row 9.
                userCmd.CommandText = "SELECT u.* FROM (SELECT idDevice as user_id, MAX(id) as max_id FROM Users GROUP BY idDevice) as x INNER JOIN Users as u ON u.id = x.max_id AND u.idDevice = x.user_id";

                cardCmd.CommandText = "SELECT * FROM Cards";

                var dataSet = new BrileDexDataSet();

                // Both adapters run on the connection already opened above, which the using blocks
                // close once the filled data set is returned.
                userAdapter.Fill(dataSet.Users);
                cardAdapter.Fill(dataSet.Cards);

                return dataSet;
            }
        }
    }
}
