/*
 * Checks the licence decision that LicensingService gives for a single License row. Each test gets
 * its own temp folder and points the DataDirectory app-domain setting at it. It then builds
 * BrareTra.test.db there by running the shipped BrareTra.sql script through Execute. Dispose
 * clears the SQLite connection pools before deleting the folder, because pooled connections keep
 * the file open and the delete would fail.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Licensing;
using BrareTra.RALNOTEC.Models;
using Xunit;
using License = BrareTra.RALNOTEC.Licensing.License;

namespace BrareTra.Tests
{
    /// <summary>
    /// The licence decision as the admin site asks for it: LicensingService over the licence
    /// record in a database made from the shipped schema.
    /// </summary>
    [Collection("Database")]
    public class LicensingTests : IDisposable
    {
        private readonly string _folder;

        public LicensingTests()
        {
            _folder = Path.Combine(Path.GetTempPath(), "braretra-lic-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            // The trailing separator keeps the database file name a separate path segment when it
            // is appended after |DataDirectory|.
            AppDomain.CurrentDomain.SetData("DataDirectory", _folder + Path.DirectorySeparatorChar);
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrareTra.sql")));
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            Directory.Delete(_folder, true);
        }

        private void Execute(string sql, params SQLiteParameter[] parameters)
        {
            // Every call opens a new connection to the same file; SQLite creates the file on the
            // first open, which is the schema script run.
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(_folder, "BrareTra.test.db")))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.Parameters.AddRange(parameters);
                    command.ExecuteNonQuery();
                }
            }
        }

        private static LicensingService Service()
        {
            // The four trailing dependencies are null; both tests reach a decision without them.
            return new LicensingService(new UnitOfWorkFactory(), new RepositoryFactory(), null, null, null, null);
        }

        [Fact]
        public async Task TrialPastItsDaysIsRefusedAsExpired()
        {
            // Created one day more than the trial allows: with TrialDays at 30, for example, the
            // row is dated 31 days before today (UTC).
            Execute("INSERT INTO License (DateCreated) VALUES (@created)",
                new SQLiteParameter("@created", DateTime.UtcNow.Date.AddDays(-License.TrialDays - 1)));

            var result = await Service().GetAndValidateLicenseAsync();

            Assert.False(result.Success);
            Assert.Equal(PALicenseState.Expired, result.ValidState);
        }

        [Fact]
        public async Task StoredLicenceThatCannotBeReadIsRefused()
        {
            // Dated today, so the trial period does not decide the result; the three stored bytes
            // cannot be read as a licence, which gives BadLicense rather than Expired.
            Execute("INSERT INTO License (DateCreated, LicenseFile) VALUES (@created, @file)",
                new SQLiteParameter("@created", DateTime.UtcNow.Date),
                new SQLiteParameter("@file", new byte[] { 0x4c, 0x49, 0x43 }));

            var result = await Service().GetAndValidateLicenseAsync();

            Assert.False(result.Success);
            Assert.Equal(PALicenseState.BadLicense, result.ValidState);
        }
    }
}
