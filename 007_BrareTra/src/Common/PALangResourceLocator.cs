/*
 * Hooks assembly resolution in the current AppDomain so that resource assemblies whose names start
 * with a fixed prefix load from the platform subfolder of the base directory. The static
 * constructor installs the hook, so the first call to the empty Start or Stop method is enough to
 * install it.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using NLog;

namespace BrareTra.Common
{
    class PALangResourceLocator
    {
        static ILogger Logger = LogManager.GetCurrentClassLogger();
        static ConcurrentDictionary<string, Assembly> _langAssemblies;

        public static void Start()
        {
        }

        public static void Stop()
        {
        }

        static Assembly Resolve(object sender, ResolveEventArgs arg)
        {
            try
            {
                if (arg.Name.StartsWith("RALNOTEC.Resource_", StringComparison.CurrentCultureIgnoreCase))
                {
                    // For the name "RALNOTEC.Resource_X, Culture=neutral", the simple name gives
                    // BaseDirectory\platform\RALNOTEC.Resource_X.dll.
                    return Assembly.LoadFrom(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "platform\\" + new AssemblyName(arg.Name).Name + ".dll"));
                }
            }
            catch (Exception)
            {
            }
            // Load failures and names without the prefix return null, which leaves the runtime to
            // report the assembly as not found.
            return null;
        }
        static PALangResourceLocator()
        {
            _langAssemblies = new ConcurrentDictionary<string, Assembly>();
            Logger.Debug("Registering Assembly Resolver");
            AppDomain.CurrentDomain.AssemblyResolve += Resolve;
        }
    }
}
