/*
 * Static locator for unit-of-work connection info: the static constructor seeds a no-op change
 * handler, a lock object and a true sampled flag, while SetPath and the event accessors take no
 * action and the queries always report success.
 */
using System;

namespace BrareTra.RALNOTEC.Common
{
    public abstract class UnitOfWorkConnectionInfoLocator
    {
        static EventHandler connectionChange;
        static string connectionPath;
        static bool pathSampled;
        static object pathLock;
        internal static UnitOfWorkConnectionInfoLocator locator;

        static UnitOfWorkConnectionInfoLocator()
        {
            connectionChange = (sender, e) => { };
            pathSampled = true;
            pathLock = new object();
        }

        public static void SetPath(string path)
        {
        }

        public static event EventHandler ConnectionChange {
            add{}
            remove{}
        }

        /// <summary>
        /// Have an accessible connection string for the running app domain
        /// </summary>
        public static bool HaveConnectionInfo {
            get{return true;}
        }

        /// <summary>
        /// Gets connection information
        /// </summary>
        internal static bool GetConnectionInfo(out ConnectionInfo connectInfo)
        {
            // Success comes back with a null connectInfo, so callers must not treat a true result
            // as proof of a usable object.
            connectInfo = null;
            return true;
        }
    }
}
