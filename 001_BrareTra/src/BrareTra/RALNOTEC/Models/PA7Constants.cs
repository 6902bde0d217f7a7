using System.Runtime.CompilerServices;
using NLog;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Method entry and exit tracing that PendingJob calls and no part declares.
    /// </summary>
    public static class PA7Constants
    {
        private static readonly Logger Log = LogManager.GetLogger("BrareTra.RALNOTEC.Models");

        public static void LogEnteringMethod([CallerMemberName] string method = null)
        {
            Log.Trace("Entering {0}", method);
        }

        public static void LogLeavingMethod([CallerMemberName] string method = null)
        {
            Log.Trace("Leaving {0}", method);
        }
    }
}
