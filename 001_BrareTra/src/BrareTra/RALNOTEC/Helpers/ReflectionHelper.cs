using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BrareTra.RALNOTEC.Helpers
{
    /// <summary>
    /// Type lookups over the loaded assemblies (the job exporter view model lists the export
    /// destinations from the destination view models there are).
    /// </summary>
    public static class ReflectionHelper
    {
        /// <summary>
        /// The types of the loaded assemblies that derive from T (T itself left out).
        /// </summary>
        public static HashSet<Type> GetDerivedTypes<T>()
        {
            var derived = new HashSet<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                derived.UnionWith(types.Where(t => t != typeof(T) && typeof(T).IsAssignableFrom(t)));
            }
            return derived;
        }

        public static bool IsAbstractClass(Type type)
        {
            return type.IsClass && type.IsAbstract;
        }
    }
}
