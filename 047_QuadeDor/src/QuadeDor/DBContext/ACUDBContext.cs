/*
 * Stores access-control data in SQLite through an Entity Framework code-first model. The context
 * exposes three tables: recalculation rows, levels and users. Levels and users share a base entity
 * holding an integer key, an indexed sync state, a hash and a JSON payload. The context runs over
 * a DbConnection supplied by the caller. When the model is built, it registers an initializer that
 * creates the schema if the database does not exist. UnpackData on a level or user turns the
 * stored JSON back into an SDK object, and the level also stamps its code from its key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using QuadeDor.jalrofen_run.SDK.Data;
using SQLite.CodeFirst;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SQLite;

namespace QuadeDor.DBContext
{
    /// <summary>
    /// Row type of the Reacalculation set; rows sort by ID only, so rows with the same ID compare
    /// as equal whatever their other fields hold.
    /// </summary>
    internal class DBServiceRow : IComparable<DBServiceRow>
    {
        /// <summary>
        /// ID is both the primary key and a unique clustered index, so two rows cannot share an ID.
        /// </summary>
        [Key]
        [Index("elsys_srv_id_index", IsClustered = true, IsUnique = true)]
        public virtual int ID { get; set; }
        public DateTime RecalcDateTime { get; set; }
        public bool CleanRequired { get; set; }
        public Guid ContextGuid { get; set; }

        /// <summary>
        /// Implemented explicitly, so the comparison is reached only through an
        /// IComparable&lt;DBServiceRow&gt; reference, for example by a sort; it orders rows by
        /// ascending ID.
        /// </summary>
        int IComparable<DBServiceRow>.CompareTo(DBServiceRow other)
        {
            return this.ID.CompareTo(other.ID);
        }
    }

    internal class ACUDBContext : DbContext
    {
        public DbSet<DBServiceRow> Reacalculation { get; set; }
        public DbSet<ACUDBLevel> Levels { get; set; }
        public DbSet<ACUDBUser> Users { get; set; }

        /// <summary>
        /// These SaveChanges overrides pass straight to DbContext and add no behaviour of their
        /// own.
        /// </summary>
        public override int SaveChanges()
        {
            return base.SaveChanges();
        }

        public override Task<int> SaveChangesAsync()
        {
            return base.SaveChangesAsync();
        }

        public override Task<int> SaveChangesAsync(CancellationToken cancellationToken)
        {
            return base.SaveChangesAsync(cancellationToken);
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The SQLite.CodeFirst initializer is built from this modelBuilder, so it can only be
            // created here. It creates the schema from the model when the database is missing.
            // Database.SetInitializer is static and applies to every ACUDBContext instance.
            var sqliteConnectionInitializer = new SqliteCreateDatabaseIfNotExists<ACUDBContext>(modelBuilder);
            Database.SetInitializer(sqliteConnectionInitializer);

            base.OnModelCreating(modelBuilder);
        }

        /// <summary>
        /// Passing false for contextOwnsConnection means disposing the context leaves the
        /// connection open, so the caller must close and dispose it.
        /// </summary>
        public ACUDBContext(DbConnection conneciton)
            : base(conneciton, false) 
        {
        }
    }

    /// <summary>
    /// Shared shape of the level and user tables; the subclasses override ACUID and DataHash so
    /// each table can declare its own named indexes on them.
    /// </summary>
    internal abstract class ACUDBObject
    {
        [Key]
        public virtual int ACUID { get; set; }
        /// <summary>
        /// The unnamed index on State is not unique, so many rows may share one sync state.
        /// </summary>
        [Index]
        public SyncStates State { get; set; }
        public virtual string DataHash { get; set; }
        public string Data { get; set; }

        protected ACUDBObject() { }
    }

    internal sealed class ACUDBLevel : ACUDBObject
    {
        [Index("acu_level_id_index", IsClustered = true, IsUnique = true)]
        public override int ACUID { get; set; }

        /// <summary>
        /// A unique index on DataHash means two levels with the same hash cannot both be saved; the
        /// second insert fails when changes are saved.
        /// </summary>
        [Index("acu_level_data_hash_index", IsClustered = true, IsUnique = true)]
        public override string DataHash { get; set; }

        [JsonConstructor]
        public ACUDBLevel() { }

        /// <summary>
        /// Deserializes the JSON in Data with a default Newtonsoft serializer. It then replaces the
        /// group's Code with ACUID formatted as "D4", which pads to at least four digits: 7 becomes
        /// "0007", and 12345 stays "12345".
        /// </summary>
        internal JalrofenAccessGroup UnpackData()
        {
            using (TextReader reader = new StringReader(Data))
            {
                var jReader = new JsonTextReader(reader);
                var serializer = JsonSerializer.Create();

                var result = serializer.Deserialize<JalrofenAccessGroup>(jReader);
                result.Code = ACUID.ToString("D4");

                return result;
            }
        }
    }

    internal sealed class ACUDBUser : ACUDBObject
    {
        [Index("acu_user_id_index", IsClustered = true, IsUnique = true)]
        public override int ACUID { get; set; }

        /// <summary>
        /// Each IntellectGuid may belong to one user row only, enforced by a unique non-clustered
        /// index.
        /// </summary>
        [Index(IsClustered = false, IsUnique = true)]
        public Guid IntellectGuid { get; set; }

        public string LevelHash { get; set; }

        [Index("acu_user_data_hash_index", IsClustered = true, IsUnique = true)]
        public override string DataHash { get; set; }

        [JsonConstructor]
        public ACUDBUser() { }

        /// <summary>
        /// Unlike the level, the user is returned exactly as deserialized from Data, with no field
        /// overwritten from the row.
        /// </summary>
        internal JalrofenUser UnpackData()
        {
            using (TextReader reader = new StringReader(Data))
            {
                return JsonSerializer.Create().Deserialize<JalrofenUser>(new JsonTextReader(reader));
            }
        }
    }
}
