using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CSharpRunUtils.AssociationStorage.DataBase.Types;
using Microsoft.Data.Sqlite;

namespace CSharpRunUtils.AssociationStorage.DataBase
{
    /// <summary>
    /// Association tables in one database file (SQLite in place of the embedded SQL Server Compact file): a table
    /// per name with intellect_id, device_id[, device_id2] (SQL types from the IADBType) and name. Intellect and
    /// device ids are each unique, as in AssociationCollection.
    /// </summary>
    class DataBaseAssociationStorage : IDataBaseAssociationStorage
    {
        private string _fileName;
        private SqliteConnection _connection;
        private readonly Dictionary<string, object[]> _types = new Dictionary<string, object[]>();
        private static readonly string[] COLUMNS = { "intellect_id", "device_id", "device_id2" };

        public void CreateDataBase(string fileName)
        {
            _fileName = fileName;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
        }

        public void Open()
        {
            try
            {
                SQLitePCL.Batteries.Init();
                _connection = new SqliteConnection("Data Source=" + _fileName);
                _connection.Open();
            }
            catch (Exception e) { throw new DataBaseInnerExeption(_fileName, e); }
        }

        public void Close()
        {
            _connection?.Dispose();
            _connection = null;
        }

        public void CreateTable<TIntellect, TDevice>(string name, IADBType<TIntellect> intellectIdType, IADBType<TDevice> deviceIdType)
        {
            createTable(name, intellectIdType, deviceIdType);
        }

        public void CreateTable<TIntellect, TDevice1, TDevice2>(string name, IADBType<TIntellect> intellectIdType, IADBType<TDevice1> deviceIdType1, IADBType<TDevice2> deviceIdType2)
        {
            createTable(name, intellectIdType, deviceIdType1, deviceIdType2);
        }

        private void createTable(string name, params dynamic[] types)
        {
            _types[name] = types;
            var columns = types.Select((t, i) => COLUMNS[i] + " " + (string)t.SqlType + " NOT NULL UNIQUE");
            execute(string.Format("CREATE TABLE IF NOT EXISTS {0} ({1}, name ntext)", name, string.Join(", ", columns)));
        }

        // Rows: the values of the table's id columns (as the IADBType reads them) and the name.

        private object[] toRow(string name, object[] ids, string assocName)
        {
            return ids.Select((v, i) => ((dynamic)_types[name][i]).ToObject((dynamic)v)).Concat(new object[] { assocName }).ToArray();
        }

        private List<object[]> select(string name, string where = null, object key = null)
        {
            var types = _types[name];
            var rows = new List<object[]>();
            using (var command = _connection.CreateCommand())
            {
                command.CommandText = string.Format("SELECT {0}, name FROM {1}{2}", string.Join(", ", COLUMNS.Take(types.Length)), name, where == null ? "" : " WHERE " + where + " = $key");
                if (where != null) command.Parameters.AddWithValue("$key", key);
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(types.Select((t, i) => (object)((dynamic)t).ToValue(fromDb(reader.GetValue(i), (string)((dynamic)t).SqlType)))
                            .Concat(new object[] { reader.IsDBNull(types.Length) ? string.Empty : reader.GetString(types.Length) }).ToArray());
            }
            return rows;
        }

        /// <summary>A value read back as the CLR type its column's IADBType writes.</summary>
        private static object fromDb(object value, string sqlType)
        {
            switch (sqlType)
            {
                case "int": case "integer": return Convert.ToInt32(value);
                case "smallint": return Convert.ToInt16(value);
                case "tinyint": return Convert.ToByte(value);
                case "bigint": return Convert.ToInt64(value);
                case "datetime": return Convert.ToDateTime(value);
                case "uniqueidentifier": return Guid.Parse(value.ToString());
                default: return value;
            }
        }

        private int execute(string sql, params object[] values)
        {
            using (var command = _connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("$p" + i, values[i] ?? DBNull.Value);
                return command.ExecuteNonQuery();
            }
        }

        private object toDb(string name, int column, object id)
        {
            return ((dynamic)_types[name][column]).ToObject((dynamic)id);
        }

        private object[] find(string name, int column, object id)
        {
            return select(name, COLUMNS[column], toDb(name, column, id)).FirstOrDefault();
        }

        private bool add(string name, object[] ids, string assocName)
        {
            for (int i = 0; i < ids.Length; i++)
                if (find(name, i, ids[i]) != null) return false;
            var row = toRow(name, ids, assocName);
            execute(string.Format("INSERT INTO {0} ({1}, name) VALUES ({2})", name, string.Join(", ", COLUMNS.Take(ids.Length)),
                string.Join(", ", row.Select((_, i) => "$p" + i))), row);
            return true;
        }

        private object[] update(string name, object[] ids, string assocName)
        {
            var old = find(name, 0, ids[0]);
            if (old == null || !ids.Select((v, i) => v.Equals(old[i])).All(x => x)) return null;
            execute(string.Format("UPDATE {0} SET name = $p1 WHERE intellect_id = $p0", name), toDb(name, 0, ids[0]), assocName);
            return old;
        }

        private object[] remove(string name, int column, object id)
        {
            var old = find(name, column, id);
            if (old != null)
                execute(string.Format("DELETE FROM {0} WHERE {1} = $p0", name, COLUMNS[column]), toDb(name, column, id));
            return old;
        }

        private void setAll(string name, IEnumerable<object[]> rows)
        {
            using (var transaction = _connection.BeginTransaction())
            {
                execute("DELETE FROM " + name);
                foreach (var r in rows) add(name, r.Take(r.Length - 1).ToArray(), (string)r[r.Length - 1]);
                transaction.Commit();
            }
        }

        private static Association<TI, TD> toAssociation<TI, TD>(object[] r) { return r == null ? null : Association.Create((TI)r[0], (TD)r[1], (string)r[2]); }
        private static Association<TI, TD1, TD2> toAssociation<TI, TD1, TD2>(object[] r) { return r == null ? null : Association.Create((TI)r[0], (TD1)r[1], (TD2)r[2], (string)r[3]); }

        #region IAssociationStorage Members

        public void SetAll<TI, TD>(string name, AssociationCollection<TI, TD> associationCollection)
        {
            setAll(name, associationCollection.Select(a => new object[] { a.IntellectId, a.DeviceId, a.Name }));
        }

        public AssociationCollection<TI, TD> GetAll<TI, TD>(string name)
        {
            var collection = new AssociationCollection<TI, TD>();
            foreach (var r in select(name)) collection.Add(toAssociation<TI, TD>(r));
            return collection;
        }

        public bool Add<TI, TD>(string name, Association<TI, TD> a) { return add(name, new object[] { a.IntellectId, a.DeviceId }, a.Name); }
        public Association<TI, TD> Update<TI, TD>(string name, Association<TI, TD> a) { return toAssociation<TI, TD>(update(name, new object[] { a.IntellectId, a.DeviceId }, a.Name)); }
        public Association<TI, TD> RemoveByIntelelctId<TI, TD>(string name, TI intellectId) { return toAssociation<TI, TD>(remove(name, 0, intellectId)); }
        public Association<TI, TD> RemoveByDeviceId<TI, TD>(string name, TD deviceId) { return toAssociation<TI, TD>(remove(name, 1, deviceId)); }
        public Association<TI, TD> FindByIntellectId<TI, TD>(string name, TI intellectId) { return toAssociation<TI, TD>(find(name, 0, intellectId)); }
        public Association<TI, TD> FindByDeviceId<TI, TD>(string name, TD deviceId) { return toAssociation<TI, TD>(find(name, 1, deviceId)); }

        public void SetAll<TI, TD1, TD2>(string name, AssociationCollection<TI, TD1, TD2> associationCollection)
        {
            setAll(name, associationCollection.Select(a => new object[] { a.IntellectId, a.DeviceId1, a.DeviceId2, a.Name }));
        }

        public AssociationCollection<TI, TD1, TD2> GetAll<TI, TD1, TD2>(string name)
        {
            var collection = new AssociationCollection<TI, TD1, TD2>();
            foreach (var r in select(name)) collection.Add(toAssociation<TI, TD1, TD2>(r));
            return collection;
        }

        public bool Add<TI, TD1, TD2>(string name, Association<TI, TD1, TD2> a) { return add(name, new object[] { a.IntellectId, a.DeviceId1, a.DeviceId2 }, a.Name); }
        public Association<TI, TD1, TD2> Update<TI, TD1, TD2>(string name, Association<TI, TD1, TD2> a) { return toAssociation<TI, TD1, TD2>(update(name, new object[] { a.IntellectId, a.DeviceId1, a.DeviceId2 }, a.Name)); }
        public Association<TI, TD1, TD2> RemoveByIntelelctId<TI, TD1, TD2>(string name, TI intellectId) { return toAssociation<TI, TD1, TD2>(remove(name, 0, intellectId)); }
        public Association<TI, TD1, TD2> RemoveByDeviceId1<TI, TD1, TD2>(string name, TD1 deviceId1) { return toAssociation<TI, TD1, TD2>(remove(name, 1, deviceId1)); }
        public Association<TI, TD1, TD2> RemoveByDeviceId2<TI, TD1, TD2>(string name, TD2 deviceId2) { return toAssociation<TI, TD1, TD2>(remove(name, 2, deviceId2)); }
        public Association<TI, TD1, TD2> FindByIntellectId<TI, TD1, TD2>(string name, TI intellectId) { return toAssociation<TI, TD1, TD2>(find(name, 0, intellectId)); }
        public Association<TI, TD1, TD2> FindByDeviceId1<TI, TD1, TD2>(string name, TD1 deviceId1) { return toAssociation<TI, TD1, TD2>(find(name, 1, deviceId1)); }
        public Association<TI, TD1, TD2> FindByDeviceId2<TI, TD1, TD2>(string name, TD2 deviceId2) { return toAssociation<TI, TD1, TD2>(find(name, 2, deviceId2)); }

        #endregion
    }
}
