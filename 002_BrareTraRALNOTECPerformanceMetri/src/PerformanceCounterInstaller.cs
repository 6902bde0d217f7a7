/*
 * Static install, uninstall and open helpers for performance counters; install and uninstall
 * return without doing any work, and OpenCounters always reports true.
 */
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace BrareTra.RALNOTEC.PerformanceMetrics
{
    /// <summary>
    /// Helpers for installing and un-installing performance counters.
    /// </summary>
    public static class PerformanceCounterInstaller
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InstallCounters()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UninstallCounters()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenCounters()
        {
            // True is returned whether or not any counter exists.
            return true;
        }
    }
}
