using System;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using Xunit;

namespace BrareTra.Tests
{
    public class DataLayerTests : IDisposable
    {
        private readonly string _folder;

        public DataLayerTests()
        {
            // A fresh database made from the shipped schema, where the test config's connection
            // string points (|DataDirectory|).
            _folder = Path.Combine(Path.GetTempPath(), "braretra-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", _folder + Path.DirectorySeparatorChar);
            var schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrareTra.sql"));
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(_folder, "BrareTra.test.db")))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = schema;
                    command.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            Directory.Delete(_folder, true);
        }

        private static BrareTraEntities Context(IUnitOfWork unitOfWork)
        {
            return ((BrareTraUnitOfWork)unitOfWork).DataContext;
        }

        [Fact]
        public void UnitOfWorkSavesCreateUpdateAndDeleteOnCommit()
        {
            var factory = new UnitOfWorkFactory();
            int id;
            using (var uow = factory.CreateUnitOfWork())
            {
                var queue = new Queue { PrintSpoolName = "Floor 2", QueueGroupId = 3 };
                Context(uow).Queues.Add(queue);
                uow.Commit();
                id = queue.QueueId;
            }
            Assert.NotEqual(0, id);

            using (var uow = factory.CreateUnitOfWork())
            {
                var queue = Context(uow).Queues.Find(id);
                Assert.Equal("Floor 2", queue.PrintSpoolName);
                queue.PrintSpoolName = "Floor 3";
                uow.Commit();
            }
            using (var uow = factory.CreateUnitOfWork())
            {
                var queue = Context(uow).Queues.Single(q => q.QueueId == id);
                Assert.Equal("Floor 3", queue.PrintSpoolName);
                Context(uow).Queues.Remove(queue);
                uow.Commit();
            }
            using (var uow = factory.CreateUnitOfWork())
            {
                Assert.False(Context(uow).Queues.Any());
            }
        }

        [Fact]
        public void TransactionRollsBackAndRefusesNesting()
        {
            var factory = new UnitOfWorkFactory();
            using (var uow = factory.CreateUnitOfWork())
            {
                uow.BeginTrans();
                Assert.Throws<InvalidOperationException>(() => uow.BeginTrans());
                Context(uow).Queues.Add(new Queue { PrintSpoolName = "Lobby" });
                Context(uow).SaveChanges();
                uow.Rollback();
            }
            using (var uow = factory.CreateUnitOfWork())
            {
                Assert.False(Context(uow).Queues.Any());
            }
        }
    }
}
