using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.NinjectPA;
using BrareTra.RALNOTEC.Web.ViewModels.JobAccountingCodes;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The admin site's screens (issues 9-10), each controller built by a kernel loaded with the
    /// site's modules, on a fresh database made from the shipped schema.
    /// </summary>
    [Collection("Database")]
    public class AdminSiteScreenTests : IDisposable
    {
        private readonly SchemaDatabase _database;
        private readonly IKernel _kernel = new StandardKernel();

        public AdminSiteScreenTests()
        {
            _database = new SchemaDatabase();
            new PADataLayerNinjectModule().LoadPADataLayerModule(_kernel, null);
            new PABusinessServicesNinjectModule().LoadPABusinessServicesModule(_kernel, null);
        }

        public void Dispose()
        {
            _database.Dispose();
        }

        [Fact]
        public void JobAccountingCodeIsStoredForItsJobType()
        {
            var controller = _kernel.Get<JobAccountingCodesController>();

            var result = (JsonResult)controller.UpdateAccountingCode((int)PAJobType.Copy, "AccountingCode", "CP-200");
            Assert.True(((ValidateResult)result.Data).Success);

            var codes = ((IndexViewModel)((ViewResult)controller.Index()).Model).AccountingCodeList;
            Assert.Equal("CP-200", codes.Single(c => c.JobType == PAJobType.Copy).AccountingCode);
            Assert.Null(codes.Single(c => c.JobType == PAJobType.Print).AccountingCode);
        }
    }

    /// <summary>
    /// A fresh database made from the shipped schema, where the test config's connection string
    /// points (|DataDirectory|); removed on Dispose.
    /// </summary>
    internal sealed class SchemaDatabase : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "braretra-" + Guid.NewGuid().ToString("N"));

        public SchemaDatabase()
        {
            Directory.CreateDirectory(_folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", _folder + Path.DirectorySeparatorChar);
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrareTra.sql")));
        }

        public void Execute(string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(_folder, "BrareTra.test.db")))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            Directory.Delete(_folder, true);
        }
    }
}
