/*
 * Holds one shared static set of six counters, each created with the category "BrareTra" when the
 * class is first used. The static constructor builds them and keeps each one both in its own field
 * and in one list. The public properties and methods never read these counters: every property
 * returns null, OpenCounters returns true, and the install and uninstall methods return at once.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    /// <summary>
    /// Abstract with only static members, so it is used through the type name and never
    /// instantiated.
    /// </summary>
    internal abstract class QUASATOPerformanceCounters   
    {
        static AvgProcessJobTime _AvgProccessTimeCounter;
        static AvgClientCallTime _AvgClientCallCounter;
        static ClientCallsPerSecond _ClientCallsPerSecCounter;
        static ClientsServedPerDay _ClientsPerDayCounter;
        static AvgReleaseJobTime _AvgReleaseJobTimeCounter;
        static AvgParseTime _AvgParseTime;

        /// <summary>
        /// Holds the same six counters as the fields above, in creation order, typed as their
        /// common base.
        /// </summary>
        static List<PerformanceCounter> _Counters;

        /// <summary>
        /// Runs once, before the first access to any static member; each assignment expression
        /// stores the new counter in its field and also yields it for the list.
        /// </summary>
        static QUASATOPerformanceCounters()
        {
            _Counters = new List<PerformanceCounter>();
            _Counters.Add(_ClientsPerDayCounter = new ClientsServedPerDay("BrareTra"));
            _Counters.Add(_ClientCallsPerSecCounter = new ClientCallsPerSecond("BrareTra"));
            _Counters.Add(_AvgProccessTimeCounter = new AvgProcessJobTime("BrareTra"));
            _Counters.Add(_AvgClientCallCounter = new AvgClientCallTime("BrareTra"));
            _Counters.Add(_AvgReleaseJobTimeCounter = new AvgReleaseJobTime("BrareTra"));
            _Counters.Add(_AvgParseTime = new AvgParseTime("BrareTra"));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenCounters()
        {
            // Reports success without opening anything.
            return true;
        }


        /// <summary>
        /// How long has it taken to process jobs that have come in.
        /// </summary>
        public static AvgProcessJobTime AvgProcessJobTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null on every call, as do the getters below, so callers must check for
                // null before use.
                return null;
            }
        }
        /// <summary>
        /// How long has it taken us to handle a client's call.
        /// </summary>
        public static AvgClientCallTime AvgClientCallTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        /// <summary>
        /// How long has it taken for us to release a job.
        /// </summary>
        public static AvgReleaseJobTime AvgReleaseJobTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        /// <summary>
        /// How many client calls have we received per second.
        /// </summary>
        public static ClientCallsPerSecond ClientCallsPerSecond
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Like the properties above, its getter returns null.
        /// </summary>
        public static ClientsServedPerDay ClientsPerDay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public static AvgParseTime AverageParseTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns at once; no counter is installed or updated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InstallUpdateCounters()
        {
            ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UninstallCounters()
        {
            return;
        }
    }
}
