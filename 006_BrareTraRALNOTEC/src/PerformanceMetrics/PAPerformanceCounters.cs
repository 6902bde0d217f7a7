using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    /// <summary>
    /// Manages and exposes the creation and installation of performance counters.
    /// </summary>
    public static class PerformanceCounterInstaller
    {
        public static void InstallCounters()
        {
            QUASATOPerformanceCounters.InstallUpdateCounters();
        }

        public static void UninstallCounters()
        {
            QUASATOPerformanceCounters.UninstallCounters();
        }

        public static bool OpenCounters()
        {
            return QUASATOPerformanceCounters.OpenCounters();
        }
    };


    /// <summary>
    /// Defines the internal client service performance counters.
    /// </summary>

    abstract class QUASATOPerformanceCounters
    {
        public static AvgProcessJobTime AvgProcessJobTime { get; private set; }

        public static AvgClientCallTime AvgClientCallTime { get; private set; }

        public static AvgReleaseJobTime AvgReleaseJobTime { get; private set; }

        public static ClientCallsPerSecond ClientCallsPerSecond { get; private set; }

        public static ClientsServedPerDay ClientsPerDay { get; private set; }

        public static AvgParseTime AverageParseTime { get; private set; }

        private static List<PerformanceCounter> _allProperties;

        public static void InstallUpdateCounters()
        {
            // Test to identify if the Performance Counters are not installed, so to install them.
            // If the underlying PerformanceCounter model has changed, call `UninstallCounters()`
            // from an elevated admin console to uninstall and reinstall the counters.
            if (PerformanceCounterCategory.Exists("BrareTra") == false ||
                    PerformanceCounterCategory.CounterExists(AvgProcessJobTime.Name, "BrareTra") == false ||
                    PerformanceCounterCategory.CounterExists(AvgClientCallTime.Name, "BrareTra") == false ||
                    PerformanceCounterCategory.CounterExists(AvgReleaseJobTime.Name, "BrareTra") == false ||
                    PerformanceCounterCategory.CounterExists(ClientCallsPerSecond.Name, "BrareTra") == false ||
                    PerformanceCounterCategory.CounterExists(ClientsPerDay.Name, "BrareTra") == false ||
                    PerformanceCounterCategory.CounterExists(AverageParseTime.Name, "BrareTra") == false)
            {
                // Create fails if the category already exists, so the whole category is deleted
                // and then rebuilt with every counter. Any counter still open on the old category
                // will not see the new one.
                UninstallCounters();

                var creationData = new CounterCreationDataCollection();
                foreach (var counter in _allProperties)
                    creationData.AddRange(counter.ToCreationData().ToArray());

                // The category is single-instance, so counters in it are opened without an
                // instance name.
                PerformanceCounterCategory.Create("BrareTra", "Client service performance counters", PerformanceCounterCategoryType.SingleInstance, creationData);
            }
        }

        /// <summary>
        /// Uninstalls the client service performance counters.
        /// </summary>
        public static void UninstallCounters()
        {
            try
            {
                if (PerformanceCounterCategory.Exists("BrareTra"))
                {
                    // Deleting the category removes all of its counters at once. This needs the
                    // same elevated rights as creating it.
                    PerformanceCounterCategory.Delete("BrareTra");
                }

                // Wait a short while for this change to propogate before returning.
                System.Threading.Thread.Sleep(50);
            }
            catch (Exception ex)
            {
            }
        }

        public static bool OpenCounters()
        {
            // Each property is looked up again by its Name in the list built by the static
            // constructor. First throws if no counter in the list has that name.
            AvgProcessJobTime = (AvgProcessJobTime)_allProperties.Where(p => p.Name == AvgProcessJobTime.Name).First();

            AvgClientCallTime = (AvgClientCallTime)_allProperties.Where(p => p.Name == AvgClientCallTime.Name).First();

            AvgReleaseJobTime = (AvgReleaseJobTime)_allProperties.Where(p => p.Name == AvgReleaseJobTime.Name).First();

            ClientCallsPerSecond = (ClientCallsPerSecond)_allProperties.Where(p => p.Name == ClientCallsPerSecond.Name).First();

            ClientsPerDay = (ClientsServedPerDay)_allProperties.Where(p => p.Name == ClientsPerDay.Name).First();

            AverageParseTime = (AvgParseTime)_allProperties.Where(p => p.Name == AverageParseTime.Name).First();

            // Open needs the category already installed. InstallUpdateCounters has to run before
            // this.
            foreach (var counter in _allProperties)
                counter.Open();

            return true;
        }

        /// <summary>
        /// This runs before any static member is first used, so the counter Names are already
        /// available to the existence checks in InstallUpdateCounters.
        /// </summary>
        static QUASATOPerformanceCounters()
        {
            _allProperties = new List<PerformanceCounter>();
            // The order of this list decides the order in which counters are passed to Create and
            // to Open.
            _allProperties.Add(AvgProcessJobTime = new AvgProcessJobTime("BrareTra"));

            _allProperties.Add(AvgClientCallTime = new AvgClientCallTime("BrareTra"));

            _allProperties.Add(AvgReleaseJobTime = new AvgReleaseJobTime("BrareTra"));

            _allProperties.Add(AverageParseTime = new AvgParseTime("BrareTra"));

            _allProperties.Add(ClientCallsPerSecond = new ClientCallsPerSecond("BrareTra"));

            _allProperties.Add(ClientsPerDay = new ClientsServedPerDay("BrareTra"));
        }
    }

    internal partial class AvgClientCallTime : AveragePerformanceCounter
    {
        static AvgClientCallTime _instance;

        public override string Name => "AvgClientCallTime";
    }

    internal partial class AvgParseTime : AveragePerformanceCounter
    {
        static AvgParseTime _instance;
        public override string Name => "AvgParseTime";

    }

    /// <summary>
    /// Extension of the AveragePerformanceCounter, this 
    /// is a long running average and not specific to calls from a specific time.
    /// </summary>
    internal partial class AvgReleaseJobTime : AveragePerformanceCounter
    {
        static AvgReleaseJobTime _instance;

        public override string Name => "AvgReleaseJobTime";

    }

    public partial class ClientCallsPerSecond : PerformanceCounter
    {
        private long _max;

        static ClientCallsPerSecond _instance;

        public override string Name => "ClientCallsPerSecond";

        public override List<CounterCreationData> ToCreationData()
        {
            var counter = new CounterCreationData();

            // The rate is computed from the change in raw count between two samples, so each call
            // only needs to add one.
            counter.CounterType = PerformanceCounterType.RateOfCountsPerSecond32;

            counter.CounterName = Name;

            return new List<CounterCreationData>() { counter };
        }

        /// <summary>
        /// Add a single reading which will become part of the value of the 
        /// current buffer.
        /// </summary>
        public void AddReading()
        {
            // This running total is kept in process, separately from the system counter, and is
            // read through Max.
            System.Threading.Interlocked.Increment(ref _max);
            _systemCounter.Increment();
        }

        /// <summary>
        /// Total number of registered client calls since application start
        /// </summary>
        public long Max => _max;
    }

    /// <summary>
    /// Tracks and reports on dictinct clients served based on hostname.
    /// </summary>
    public partial class ClientsServedPerDay : PerformanceCounter
    {
        private ConcurrentDictionary<string, string> _registeredClients;

        private DateTime _latestClient;

        private static ClientsServedPerDay _instance;

        public ClientsServedPerDay(string categoryName)
            : base(categoryName)
        {
        }

        public override string Name => "ClientsServedPerDay";

        public override List<CounterCreationData> ToCreationData()
        {
            var sceneRateTotalClients = new CounterCreationData();

            // NumberOfItems32 reports the raw value as it is, so the raw value has to equal the
            // distinct host count.
            sceneRateTotalClients.CounterType = PerformanceCounterType.NumberOfItems32;

            sceneRateTotalClients.CounterName = "ClientsServedPerDay";

            return new List<CounterCreationData>() { sceneRateTotalClients };
        }

        /// <summary>
        /// Given a host name - perform a lookup against the dictionary, and
        /// update the performance counter if this host has not served in the last 24 hours.
        /// </summary>
        /// <param name="client"></param>
        public void AddReading(string client)
        {
            // If it's a fresh day - clear the dictionary.
            if (DateTime.Now.Date != _latestClient.Date)
                _registeredClients = new ConcurrentDictionary<string, string>();

            // Set this only after the date check, so that the first call on a new day is compared
            // against the previous call's date.
            _latestClient = DateTime.Now;

            // When the host is already present, the existing value is kept, so a repeat call on
            // the same day leaves the count unchanged.
            _registeredClients.AddOrUpdate(client, client, (key, value) => value);

            // Send results to perf counter.
            _systemCounter.IncrementBy(_registeredClients.Count - (int)_systemCounter.RawValue);
        }
    }
}
