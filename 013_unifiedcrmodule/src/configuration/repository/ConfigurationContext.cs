/*
 * EF Core context for ConfigurationModel rows keyed by Id, which runs the SQL script
 * data/migration/unifiedcr.sql from the application base directory whenever it is constructed.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using unifiedcr.module.configuration.repository.model;

namespace unifiedcr.module.configuration.repository;

public class ConfigurationContext : DbContext
{
    public DbSet<ConfigurationModel> Configurations { get; }

    public ConfigurationContext(DbContextOptions<ConfigurationContext> options) : base(options)
    {
        // Because this runs in the constructor, the script is executed again for every context
        // instance.
        Database.ExecuteSqlRaw(System.IO.File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "migration", "unifiedcr.sql")));
        Configurations = Set<ConfigurationModel>();
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<ConfigurationModel>((EntityTypeBuilder<ConfigurationModel> entity) =>
        {
            entity.HasKey(p => p.Id);
        });

        base.OnModelCreating(modelBuilder);
    }
}
