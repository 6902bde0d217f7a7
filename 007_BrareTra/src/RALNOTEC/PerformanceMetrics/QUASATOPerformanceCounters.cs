using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;

namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    /// <summary>
    /// Class to add used / monitor performance counters for the QUASATO Services
    /// </summary>
    internal abstract class QUASATOPerformanceCounters
    {
        private static AvgProcessJobTime _AvgProcessJobTime;
        private static AvgClientCallTime _AvgClientCallTime;
        private static ClientCallsPerSecond _ClientCallsPerSecond;
        private static ClientsServedPerDay _ClientsPerDay;
        private static AvgReleaseJobTime _AvgReleaseJobTime;
        private static AvgParseTime _AvgParseTime;

        private static List<PerformanceCounter> _Counters;

        public static bool OpenCounters()
        {
            return true;
        }

        public static AvgProcessJobTime AvgProcessJobTime { get { return _AvgProcessJobTime; } }
        public static AvgClientCallTime AvgClientCallTime { get { return _AvgClientCallTime; } }
        public static AvgReleaseJobTime AvgReleaseJobTime { get { return _AvgReleaseJobTime; } }
        public static ClientCallsPerSecond ClientCallsPerSecond { get { return _ClientCallsPerSecond; } }
        public static ClientsServedPerDay ClientsPerDay { get { return _ClientsPerDay; } }
        public static AvgParseTime AverageParseTime { get { return _AvgParseTime; } }

        static QUASATOPerformanceCounters()
        {
            #region Add performance counters list

            // Each field is assigned inside the initializer, so the named properties and this list
            // hold the same instances. The list order is the order used for install and uninstall.
            _Counters = new List<PerformanceCounter>()
            {
                (_AvgProcessJobTime = new AvgProcessJobTime(R.S("ProcessJobPerfCounter"))),
                (_AvgClientCallTime = new AvgClientCallTime(R.S("AvgClientCallPerfCounter"))),
                (_AvgReleaseJobTime = new AvgReleaseJobTime(R.S("AvgReleaseJobTimePerfCounter"))),
                (_AvgParseTime = new AvgParseTime(R.S("AvgParseTimePerfCounter"))),
                (_ClientCallsPerSecond = new ClientCallsPerSecond(R.S("ClientCallsPerSecondPerfCounter"))),
                (_ClientsPerDay = new ClientsServedPerDay(R.S("ClientsServedPerDayPerfCounter")))
            };

            #endregion
        }

        public static void InstallUpdateCounters()
        {
            // Null stands for "categories not listed", which turns off category creation in the
            // loop.
            List<string> lstCategories = null;

            ///Build the list of the existing categories, if we're running within an administrator 
            ///context
            if (WindowsIdentity.GetCurrent().Owner.Value == "S-1-5-32-544")
            {
                lstCategories = PerformanceCounterCategory.GetCategories().Select(c => c.CategoryName).ToList();
            }

            foreach (PerformanceCounter counter in _Counters)
            {
                /// If we could build a list of categories and the category name is not in it yet, build the counter information for the requested counter
                if (lstCategories != null && !lstCategories.Contains(counter.CategoryName))
                {
                    // A category is created only when its name is absent from the snapshot taken
                    // above. All categories share one help text and are created as multi-instance.
                    PerformanceCounterCategory.Create(counter.CategoryName, R.S("ProcessingVolumeMetricsCategoryHelp"), PerformanceCounterCategoryType.MultiInstance,
                        new CounterCreationDataCollection(counter.ToCreationData().ToArray()));
                }

                /// Prepare the actual instance - these are read only for working with the system
                counter.InitializeCounter(false);
            }
        }

        public static void UninstallCounters()
        {
            if (_Counters != null)
            {
                // Deleting a category removes every counter registered under that name, not only
                // the one at this index.
                for (int ii = 0; ii < _Counters.Count; ii++)
                {
                    // The existence check skips categories that were never installed, or that an
                    // earlier pass already deleted when counters share a name.
                    if (PerformanceCounterCategory.Exists(_Counters[ii].CategoryName))
                    {
                        PerformanceCounterCategory.Delete(_Counters[ii].CategoryName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores (through accumulation) information about time to complete an average client call
    /// </summary>
    internal class AvgClientCallTime : AveragePerformanceCounter
    {
        public override string Name
        {
            get { return R.S("AvgClientCallPerfCounter"); }
        }
    }

    /// <summary>
    /// Stores information about the speed of parsing a PJL job
    /// </summary>
    internal class AvgParseTime : AveragePerformanceCounter
    {
        public override string Name
        {
            get { return R.S("AvgParseTimePerfCounter"); }
        }
    }

    /// <summary>
    /// Used to store information about command enabled release time of jobs
    /// </summary>
    internal class AvgReleaseJobTime : AveragePerformanceCounter
    {
        public override string Name
        {
            get { return R.S("AvgReleaseJobTimePerfCounter"); }
        }
    }

    /// <summary>
    /// Performance counter to keep track of calls per second made to QUASATO
    /// </summary>
    public class ClientCallsPerSecond : PerformanceCounter
    {
        private long _Max = 0;

        public override string Name
        {
            get { return R.S("ClientCallsPerSecondPerfCounter"); }
        }

        /// <summary>
        /// Value For usage in performance monitor
        /// </summary>
        public override List<CounterCreationData> ToCreationData()
        {
            // The counter names are built as Name plus a subtitle. They must match the names
            // AddReading uses for the total and the maximum, or those lookups will not find these
            // counters.
            List<CounterCreationData> lstToReturn = new List<CounterCreationData>()
            {
                new CounterCreationData(Name, "Instantaneous gauge", PerformanceCounterType.RateOfCountsPerSecond32)
                {
                    CounterHelp = R.S("InstantGaugeHelpText")
                },
                new CounterCreationData(Name + R.S("MaxConcurrentCallsSubtitle"), String.Format(R.S("MaxPerformanceCounterHelp"), Name),
                    PerformanceCounterType.NumberOfItems32),
                new CounterCreationData(Name + R.S("TotalCallsSubtitle"), String.Format(R.S("TotalPerformanceCounterHelp"), Name),
                    PerformanceCounterType.NumberOfItems64)
            };
            return lstToReturn;
        }

        public long Max { get { return _Max; } }

        public void AddReading()
        {
            /// Increment the total call while ensuring the max call counter has been set (as applicable)
            if (IncrementCustom(Name + R.S("TotalCallsSubtitle")))
            {
                // _Max only ever rises. It follows the running total whenever the total passes the
                // highest value seen so far.
                if (_Max < GetCustomCounter(Name + R.S("TotalCallsSubtitle")).RawValue)
                {
                    _Max = GetCustomCounter(Name + R.S("TotalCallsSubtitle")).RawValue;
                    SetCustomCounter(Name + R.S("MaxConcurrentCallsSubtitle"), _Max);
                }
            }
        }
    }

    /// <summary>
    /// Counts clients per day, include category approach to ensure how many distinct clients
    /// </summary>
    public class ClientsServedPerDay : PerformanceCounter
    {
        private System.Collections.Concurrent.ConcurrentDictionary<string, string> _CurrentCategoryTracking = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();
        /// <summary>
        /// The tracking period starts at the local date when this object is created.
        /// </summary>
        private DateTime _CurrentPeriod = DateTime.Now.Date;

        public override string Name
        {
            get { return R.S("ClientsServedPerDayPerfCounter"); }
        }

        /// <summary>
        /// Instance for usage in performance monitor
        /// </summary>
        public override List<CounterCreationData> ToCreationData()
        {
            List<CounterCreationData> lstToReturn = new List<CounterCreationData>()
            {
                new CounterCreationData(Name, "Instantaneous gauge", PerformanceCounterType.RateOfCountsPerSecond32)
                {
                    CounterHelp = R.S("Distinct clients served per day in conjunction with the BrareTra Management Solution")
                }
            };
            return lstToReturn;
        }

        public void AddReading(string client)
        {
            // This runs before the day check, so the SetCounter calls below replace whatever this
            // step added.
            Increment();

            // The day changed since the last reading, so the distinct set and the counter are
            // reset before this client is recorded. The first client of a new day therefore yields
            // 1, not yesterday's count plus one.
            if (_CurrentPeriod != DateTime.Now.Date)
            {
                /// Assign the new day, clear the list and overwrite the counter value
                _CurrentPeriod = DateTime.Now.Date;
                _CurrentCategoryTracking.Clear();
                SetCounter(0);
            }

            /// Overwrite the existing value if the item already exists
            _CurrentCategoryTracking.AddOrUpdate(client, client, (key, newValue) => client);

            /// Assign the number of distinct clients processed today
            SetCounter(_CurrentCategoryTracking.Count);
        }
    }
}
