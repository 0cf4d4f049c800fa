using System;
using System.Threading.Tasks;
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
            // INSPECTION_DB replaces the local default as a whole. Only the database name is
            // changed below, so the server and credentials come from whichever string applies.
            var builder = new MySqlConnectionStringBuilder(Environment.GetEnvironmentVariable("INSPECTION_DB")
                ?? "Server=localhost;User ID=inspection;Password=inspection;Database=inspection");
            // The suffix keeps the tests off the database the connection string names.
            // EnsureDeleted below drops whatever sits under the suffixed name.
            builder.Database += "_test";
            _options = new DbContextOptionsBuilder<InspectionDbContext>()
                .UseMySql(builder.ConnectionString, ServerVersion.Parse("10.11-mariadb")).Options;
            using (var context = NewContext())
            {
                // Delete comes first because EnsureCreated does nothing when the database already
                // exists. Without it, a schema left over from an earlier run would be kept as is.
                context.Database.EnsureDeleted();
                context.Database.EnsureCreated();
            }
        }

        public InspectionDbContext NewContext() => new InspectionDbContext(_options);

        /// <summary>
        /// A fresh id that sorts before the others, so MariaDB reads its row first where a query picks any row of a group.
        /// </summary>
        public static Guid Low() => Guid.Parse("00000000" + Guid.NewGuid().ToString().Substring(8));

        /// <summary>
        /// Saves the rows in one context.
        /// </summary>
        public void Seed(params object[] rows)
        {
            using (var context = NewContext())
            {
                // All rows go in through a single SaveChanges, so rows can refer to each other in
                // any order of the arguments.
                context.AddRange(rows);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Creates the entity through the repository, then reads it by id, deletes it and checks it is gone, each in a new context.
        /// </summary>
        public async Task CrudAsync<T, TId>(Func<InspectionDbContext, RepositoryBase<T, TId>> create, T entity, TId id) where T : class, new()
        {
            using (var context = NewContext())
            {
                // Each phase gets its own context. The reads then hit the database instead of the
                // entity still tracked by the context that saved it.
                var repository = create(context);
                await repository.CreateOneAsync(entity);
                Assert.True(await repository.SaveAsync());
            }
            using (var context = NewContext())
            {
                var repository = create(context);
                Assert.NotNull(await repository.GetByIdAsync(id));
                Assert.True(await repository.DeleteAsync(id));
                Assert.False(await repository.IsExistAsync(id));
            }
        }
    }

    /// <summary>
    /// Every class in the "Db" collection shares this one fixture. The database is built once, and
    /// those classes do not run in parallel.
    /// </summary>
    [CollectionDefinition("Db")]
    public class DbCollection : ICollectionFixture<DbFixture>
    {
    }
}
