// Stands in for SQLite.CodeFirst's SqliteCreateDatabaseIfNotExists<T>: creates the tables of the context's
// store model that the SQLite file does not have yet (an int key of its own is the rowid, so it counts up).
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Linq;

namespace SQLite.CodeFirst
{
    public class SqliteCreateDatabaseIfNotExists<TContext> : IDatabaseInitializer<TContext> where TContext : DbContext
    {
        public SqliteCreateDatabaseIfNotExists(DbModelBuilder modelBuilder) { }

        public void InitializeDatabase(TContext context)
        {
            var store = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace.GetItems<EntityContainer>(DataSpace.SSpace).Single();
            foreach (var set in store.BaseEntitySets.OfType<EntitySet>())
            {
                var keys = set.ElementType.KeyProperties;
                var rowid = keys.Count == 1 && keys[0].PrimitiveType?.PrimitiveTypeKind is PrimitiveTypeKind.Int32 or PrimitiveTypeKind.Int64 ? keys[0] : null;
                var columns = set.ElementType.Properties.Select(p => $"[{p.Name}] {(p == rowid ? "INTEGER PRIMARY KEY" : p.TypeName)}{(p.Nullable ? "" : " NOT NULL")}");
                var key = rowid != null ? "" : $", PRIMARY KEY ({string.Join(", ", keys.Select(k => $"[{k.Name}]"))})";
                context.Database.ExecuteSqlCommand($"CREATE TABLE IF NOT EXISTS [{set.Table ?? set.Name}] ({string.Join(", ", columns)}{key})");
            }
        }
    }
}
