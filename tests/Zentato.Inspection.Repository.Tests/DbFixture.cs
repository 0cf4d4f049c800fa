using System;
using Microsoft.EntityFrameworkCore;
using MySqlConnector;
using Xunit;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository.Tests
{
    /// <summary>
    /// One fresh database per run: "&lt;Database of INSPECTION_DB&gt;_test", built by EnsureCreated.
    /// </summary>
    public class DbFixture
    {
        private readonly DbContextOptions<InspectionDbContext> _options;

        public DbFixture()
        {
            var builder = new MySqlConnectionStringBuilder(Environment.GetEnvironmentVariable("INSPECTION_DB")
                ?? "Server=localhost;User ID=inspection;Password=inspection;Database=inspection");
            builder.Database += "_test";
            _options = new DbContextOptionsBuilder<InspectionDbContext>()
                .UseMySql(builder.ConnectionString, ServerVersion.Parse("10.11-mariadb")).Options;
            using (var context = NewContext())
            {
                context.Database.EnsureDeleted();
                context.Database.EnsureCreated();
            }
        }

        public InspectionDbContext NewContext() => new InspectionDbContext(_options);
    }

    [CollectionDefinition("Db")]
    public class DbCollection : ICollectionFixture<DbFixture>
    {
    }
}
