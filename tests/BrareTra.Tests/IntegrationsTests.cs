using System;
using BrareTra.RALNOTEC.GoogleIntegration;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The integration processors as the release service's OnStart and OnStop drive them.
    /// </summary>
    [Collection("Database")]
    public class IntegrationsTests : IDisposable
    {
        private readonly SchemaDatabase _database = new SchemaDatabase();

        public void Dispose()
        {
            _database.Dispose();
        }

        [Fact]
        public void GoogleProcessorStartsAndStopsWithNoGoogleAccountStored()
        {
            var processor = new GoogleProcessor(Environment.MachineName);

            processor.Start();
            processor.Stop();
        }
    }
}
