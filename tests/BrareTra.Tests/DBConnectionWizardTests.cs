using System;
using System.IO;
using System.Windows;
using BrareTra.RALNOTEC.Common;
using DbMaint.Models;
using DbMaint.Services;
using DbMaint.UI;
using Xunit;

namespace BrareTra.Tests
{
    public class DBConnectionWizardTests
    {
        class NoMessages : IMessageService
        {
            public MessageBoxResult ShowMessage(string message, MessageBoxButton buttons = MessageBoxButton.OK) { throw new InvalidOperationException(message); }
        }

        static DatabaseConfig NewConfig()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dbwizard-" + Guid.NewGuid().ToString("N"));
            return new DatabaseConfig { ServerName = folder, DatabaseName = "PAINFINITE", ConnectPath = Path.Combine(folder, "connect") };
        }

        [Fact]
        public void NewDatabaseIsCreatedTestedAndItsConnectionSaved()
        {
            var config = NewConfig();
            var service = new DatabaseService(new NoMessages());
            Assert.False(service.CanConnect(config));

            Assert.True(service.CreateDatabase(config));

            Assert.True(service.IsValidDatabase(config));
            Assert.False(service.NeedsUpgrade(config));
            var saved = new ConnectionInfo();
            Assert.True(saved.Load(Path.Combine(config.ConnectPath, "pa7connect.xml")));
            Assert.Equal(config.ConnectionString, saved.ConnectionString);
            Assert.Equal("System.Data.SQLite", saved.ProviderName);
            Assert.False(service.CreateDatabase(config));
        }

        [Fact]
        public void DatabaseWithoutVersionIsUpgraded()
        {
            var config = NewConfig();
            var service = new DatabaseService(new NoMessages());
            Directory.CreateDirectory(config.ServerName);
            System.Data.SQLite.SQLiteConnection.CreateFile(config.DatabaseFile);
            Assert.True(service.RunScript(config, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrareTra.sql"))));
            Assert.True(service.NeedsUpgrade(config));

            int upgradedTo;
            Assert.True(service.UpgradeDatabase(config, out upgradedTo));

            Assert.Equal(DatabaseService.RequiredVersion, upgradedTo);
            Assert.False(service.NeedsUpgrade(config));
        }
    }
}
