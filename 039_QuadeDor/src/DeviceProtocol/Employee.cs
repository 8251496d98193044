/*
 * Maps rows of the PERSONAL table and raw device packets to Employee objects, and links each to an
 * Intellect user whose key is the digit run after the first three word characters of the name. The
 * static readers GetUsers, FindByName and FindBySideParam build employees from an open
 * DbConnection, and Parse builds one from a byte packet. UpdateUser refreshes an existing employee
 * by matching names against ITV<IntellectID>|%. The bind helpers then turn an employee's modes and
 * reachable controllers into PktDbInsert packets keyed by DataBaseID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Data.Common;
using System.Diagnostics;
using System.Threading;
using System.Text.RegularExpressions;
using SharpUtils;

namespace QuadeDor.DeviceProtocol
{
    [DebuggerDisplay("Name = {Name}")]
    class Employee : IDateBaseObject<Employee>
    {
        /// <summary>
        /// The select lists keep the column order id, name, codekey_disp_format, codekey, which the
        /// readers below access by index 0 to 3.
        /// </summary>
        internal const string GET_ALL_USERS = "select id,name,codekey_disp_format,codekey from `PERSONAL`";
        internal const string GET_COUNT_USERS = "select count(*) from `PERSONAL`";
        internal const string FIND_BY_SIDEPARAM = "select p.id,p.name,p.codekey_disp_format,p.codekey, spt.name, spv.value"
                                                + " from `PERSONAL` p"
                                                + " right join `SIDEPARAMVALUES` spv on spv.obj_id = p.id"
                                                + " right join `SIDEPARAMTYPES` spt on spt.param_idx = spv.param_idx"
                                                + " where spt.table_id = 0 and spt.name = @pname and spt.type = 'STRING' and spv.value = @pval and p.status = 'AVAILABLE'";
        internal const string FIND_BY_NAME = "select id,name,codekey_disp_format,codekey from `PERSONAL` where name = @pname limit 1";
        private const string ITV_USER_FILTER = " where name like @pfilter";
        private const string ITV_USER_FILTER_VALUE_FORMAT = "ITV{0}|%";

        public Employee() { }

        /// <summary>
        /// Requires a non-empty name, a non-zero database ID and a user; each failed check throws
        /// before any property is set.
        /// </summary>
        internal Employee(string name, int dbId, User user) {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("wrong parametr \"name\"");
            if (dbId == 0)
                throw new ArgumentException("wrong parametr \"date base id\"");
            if (user == null)
                throw new NullReferenceException("user is null");

            IntellectLink = user;
            Name = name;
            DataBaseID = dbId;
        }
        /// <summary>
        /// Does no validation; IntellectLink stays null when intellectId is not a key in
        /// IntellectUsers, and IntellectID then throws.
        /// </summary>
        internal Employee(string name, string intellectId, int dbId, VirtualCard card)
        {
            this.Name = name;
            this.DataBaseID = dbId;
            this.Card = card;
            SharpUtils.User bufUser;
            if (SharpUtils.SprParser.Get().IntellectUsers.TryGetValue(intellectId, out bufUser))
                IntellectLink = bufUser;
        }


        public int DataBaseID { get; set; }

        public string Name { get; private set; }
        internal string Type { get; private set; }

        internal VirtualCard Card { get; private set; }

        /// <summary>
        /// Throws ArgumentException while no Intellect user is linked, which GetUsers relies on to
        /// drop unlinked rows.
        /// </summary>
        public string IntellectID {
            get
            {
                if (IntellectLink == null)
                    throw new ArgumentException("User not found");
                return IntellectLink.Id;
            }
        }

        public User IntellectLink { get; private set; }

        /// <summary>
        /// Text starts at offset 12 and is split on NUL, with the first field as Type and the
        /// second as Name. The card comes from the end of the packet: in a 60-byte packet the card
        /// type is byte 48 and the 8 card bytes are 49 to 56.
        /// </summary>
        public Employee Parse(IList<byte> data)
        {
            string[] fields = Encoding.UTF8.GetString(data.ToArray(), 12, data.Count - 12).Split('\0');
            this.Type = fields[0];
            this.Name = fields[1];

            Card = new VirtualCard(data.Skip(data.Count - 11).Take(8), (CardType)data.Skip(data.Count - 12).FirstOrDefault());

            // For a name such as ITV12|x, \w{3} takes ITV and the group takes 12, which is looked
            // up in IntellectUsers; the link is left unchanged when no key matches.
            var findOfDuplicates = Regex.Match(Name, @"\w{3}(?<id>\d*)");
            User bufUser;
            if(SprParser.Get().IntellectUsers.TryGetValue(findOfDuplicates.Groups[1].Value, out bufUser))
                this.IntellectLink = bufUser;

            return this;
        }

        /// <summary>
        /// One ModePersonalParams insert per mode, with the employee ID before the mode ID.
        /// </summary>
        internal List<PktDb> GetRuleBinds(IEnumerable<Mode> mods)
        {
            return mods.Select(x => (PktDb)new PktDbInsert(TableType.ModePersonalParams, this.DataBaseID, x.DataBaseID)).ToList();
        }

        /// <summary>
        /// IntellectLink must be set. A user with IsAlwaysLevel is bound to every controller in
        /// all. Otherwise the access points from the user's levels are deduplicated by Id and Type
        /// and mapped to the first SphinxAp with the same CoreType and CoreId, and points with no
        /// controller are dropped. Unlike GetRuleBinds, the insert takes the controller's ApId
        /// before the employee ID.
        /// </summary>
        internal List<PktDb> GetDevBinds(IEnumerable<SphinxAp> all)
        {
            IEnumerable<SphinxAp> whichConnected = all;
            if (!IntellectLink.IsAlwaysLevel)
            {
                var passesAvalible = from level in SprParser.Get().GetLevels(IntellectLink, true)
                                     from ap in level.AccessPoints
                                     select ap;

                var controllers = from ap in passesAvalible.Distinct(new AccessPointComparer())
                                  select all.FirstOrDefault(o => o.CoreType == ap.Type && o.CoreId == ap.Id);
                whichConnected = controllers.Where(ap => ap != null);
            }
            return whichConnected.Select(ap => (PktDb)new PktDbInsert(TableType.APersonalParams, ap.ApId, this.DataBaseID)).ToList();
        }

        /// <summary>
        /// Runs any command that returns id, name, codekey_disp_format and codekey in that order,
        /// and keys each result by IntellectID; repeated keys are kept, because the result is a
        /// list of pairs.
        /// </summary>
        internal static async Task<IEnumerable<KeyValuePair<string, Employee>>> GetUsers(DbConnection dbConnection, string command, CancellationToken token)
        {
            if (dbConnection.State != ConnectionState.Open)
                throw new ArgumentException("Connection was not opened");
            if (string.IsNullOrEmpty(command))
                throw new ArgumentException("Command is empty");
            DbCommand cmd = dbConnection.CreateCommand();
            cmd.CommandText = command;
            List<KeyValuePair<string, Employee>> users = new List<KeyValuePair<string, Employee>>();

            using (DbDataReader reader = await cmd.ExecuteReaderAsync(token))
            {
                while (await reader.ReadAsync(token))
                {
                    try
                    {
                        // The check goes through ToLower, so a name containing Itv also passes.
                        var name = reader.GetString(1);
                        // Only ITV users available
                        if (!name.ToLower().Contains("itv"))
                            continue;

                        // Up to 8 bytes of codekey are copied, and a shorter value leaves the rest
                        // of b zero. The first byte also serves as the card type here, unlike the
                        // Find methods, which take it from codekey_disp_format.
                        byte[] b = new byte[8];
                        long start = reader.GetBytes(3, 0, b, 0, 8);

                        string id = Regex.Match(reader.GetString(1), @"\w{3}(?<id>\d*)").Groups[1].Value;
                        CardType type = (CardType)b[0];

                        var em = new Employee(reader.GetString(1), id, reader.GetInt32(0), new VirtualCard(b, type));
                        // em.IntellectID throws when no Intellect user matched the name's digits;
                        // the catch logs it and skips the row, so such rows never reach the list.
                        users.Add(new KeyValuePair<string, Employee>(em.IntellectID, em));
                    }
                    catch (Exception e)
                    {
                        Trace.TraceError("sphinxdbg: User read error: " + e.Message);
                    }
                }
                return users;
            }
        }

        /// <summary>
        /// Returns null when no row matches; otherwise it builds the employee from the single row
        /// the query allows.
        /// </summary>
        internal static async Task<Employee> FindByName(DbConnection dbConnection, string name, CancellationToken token)
        {
            using (DbCommand cmd = dbConnection.CreateCommand())
            {
                cmd.CommandText = FIND_BY_NAME;
                DbParameter param = cmd.CreateParameter();
                param.ParameterName = "@pname";
                param.Value = name;
                cmd.Parameters.Add(param);
                using (DbDataReader reader = await cmd.ExecuteReaderAsync(token))
                {
                    if (!await reader.ReadAsync(token))
                        return null;
                    VirtualCard card = null;
                    // A card is built only when both codekey columns are non-null and the format
                    // text contains digits. The first digit run becomes the card type, so a format
                    // of fmt34 gives (CardType)34; otherwise Card stays null.
                    if (!reader.IsDBNull(2) && !reader.IsDBNull(3))
                    {

                        byte[] b = new byte[8];
                        long start = reader.GetBytes(3, 0, b, 0, 8);
                        var match = Regex.Match(reader.GetString(2), @"\D*(?<id>\d+)");
                        if (match.Success && match.Groups[1].Success)
                        {
                            card = new VirtualCard(b, (CardType)int.Parse(match.Groups[1].Value));
                        }
                    }
                    var matchUser = Regex.Match(reader.GetString(1), @"\w{3}(?<id>\d*)");
                    // When the name does not match the pattern, string.Empty is passed as the
                    // Intellect ID.
                    return new Employee(reader.GetString(1), matchUser.Success && matchUser.Groups[1].Success ? matchUser.Groups[1].Value : string.Empty, reader.GetInt32(0), card);
                }
            }
        }

        /// <summary>
        /// Finds an AVAILABLE employee by a STRING side parameter of table 0 whose name and value
        /// equal the arguments. Returns null when nothing matches, else the first row, decoded the
        /// same way as in FindByName.
        /// </summary>
        internal static async Task<Employee> FindBySideParam(DbConnection dbConnection, string sideParamName, string sideParamValue, CancellationToken token)
        {
            using (DbCommand cmd = dbConnection.CreateCommand())
            {
                cmd.CommandText = FIND_BY_SIDEPARAM;
                DbParameter param = cmd.CreateParameter();
                param.ParameterName = "@pname";
                param.Value = sideParamName;
                cmd.Parameters.Add(param);

                param = cmd.CreateParameter();
                param.ParameterName = "@pval";
                param.Value = sideParamValue;
                cmd.Parameters.Add(param);

                using (DbDataReader reader = await cmd.ExecuteReaderAsync(token))
                {
                    if (!await reader.ReadAsync(token))
                        return null;
                    VirtualCard card = null;
                    if (!reader.IsDBNull(2) && !reader.IsDBNull(3))
                    {

                        byte[] b = new byte[8];
                        long start = reader.GetBytes(3, 0, b, 0, 8);
                        var match = Regex.Match(reader.GetString(2), @"\D*(?<id>\d+)");
                        if (match.Success && match.Groups[1].Success)
                        {
                            card = new VirtualCard(b, (CardType)int.Parse(match.Groups[1].Value));
                        }
                    }
                    var matchUser = Regex.Match(reader.GetString(1), @"\w{3}(?<id>\d*)");
                    return new Employee(reader.GetString(1), matchUser.Success && matchUser.Groups[1].Success ? matchUser.Groups[1].Value : string.Empty, reader.GetInt32(0), card);
                }
            }
        }

        private void AddUserFilter(DbCommand cmd)
        {
            DbParameter param = cmd.CreateParameter();
            param.ParameterName = "@pfilter";
            param.Value = string.Format(ITV_USER_FILTER_VALUE_FORMAT, this.IntellectID);
            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Requires an open connection and a linked user, and counts rows whose name matches the
        /// filter. No result row throws UndefinedBehavior and zero throws IsNotFound. More than one
        /// reads every matching ID and throws Duplicate with them. With exactly one match, Name,
        /// Card and DataBaseID are reloaded from that row.
        /// </summary>
        internal async Task<Employee> UpdateUser(DbConnection dbConnection, CancellationToken token)
        {
            if (dbConnection.State != ConnectionState.Open)
                throw new ArgumentException("Connection was not opened");
            DbCommand cmd = dbConnection.CreateCommand();
            cmd.CommandText = GET_COUNT_USERS + ITV_USER_FILTER;
            AddUserFilter(cmd);
            int count = 0;
            using (DbDataReader reader = await cmd.ExecuteReaderAsync(token))
            {
                if (await reader.ReadAsync(token))
                {
                    count = reader.GetInt32(0);
                }
                else
                    throw new EmpException(DBError.UndefinedBehavior, "");
            }
            if (count == 0)
                throw new EmpException(DBError.IsNotFound, "Employee is not found");
            if (count > 1)
            {
                DbCommand whichDeleteCmd = dbConnection.CreateCommand();

                whichDeleteCmd.CommandText = GET_ALL_USERS + ITV_USER_FILTER;
                AddUserFilter(whichDeleteCmd);

                List<int> problemsIDS = new List<int>(count);
                using (DbDataReader reader = await whichDeleteCmd.ExecuteReaderAsync(token))
                {
                    while (await reader.ReadAsync(token))
                        problemsIDS.Add(reader.GetInt32(0));
                }
                throw new EmpException(DBError.Duplicate, problemsIDS, "Duplicates was found in DB");
            }
            DbCommand updateCmd = dbConnection.CreateCommand();
            updateCmd.CommandText = GET_ALL_USERS + ITV_USER_FILTER;
            AddUserFilter(updateCmd);
            using (DbDataReader reader = await updateCmd.ExecuteReaderAsync(token))
            {
                if (await reader.ReadAsync(token))
                {
                    this.Name = reader.GetString(1);
                    byte[] b = new byte[8];
                    long start = reader.GetBytes(3, 0, b, 0, 8);
                    // The card type is fixed to w34 here instead of being read from the row.
                    var dbCard = new VirtualCard(b, CardType.w34);
                    if (!dbCard.Equals(this.Card))
                        this.Card = dbCard;
                    this.DataBaseID = reader.GetInt32(0);
                }
            }
            return this;
        }
    }
}
