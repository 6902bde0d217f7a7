/*
 * Installs and opens the counters, then feeds ClientsServedPerDay three readings from two hosts;
 * the repeated host-a reading adds nothing, so the value is 2.
 */
using BrareTra.RALNOTEC.PerformanceMetrics;
using Xunit;

namespace BrareTra.Tests
{
    public class PerformanceCounterTests
    {
        [Fact]
        public void ClientsServedPerDayCountsEachHostOnce()
        {
            PerformanceCounterInstaller.InstallCounters();
            Assert.True(PerformanceCounterInstaller.OpenCounters());

            var counter = new ClientsServedPerDay("BrareTra");
            counter.Open();
            counter.AddReading("host-a");
            counter.AddReading("host-b");
            counter.AddReading("host-a");

            Assert.Equal(2, counter.Value);
        }
    }
}
