// Replacement for WebActivatorEx (not served here): runs the methods that the site's assemblies name
// in [assembly: PreApplicationStartMethod] before the application starts, and those named in
// [assembly: ApplicationShutdownMethod] when it shuts down.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Hosting;

[assembly: PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) { Type = type; MethodName = methodName; }
        public Type Type { get; private set; }
        public string MethodName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ApplicationShutdownMethodAttribute : Attribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) { Type = type; MethodName = methodName; }
        public Type Type { get; private set; }
        public string MethodName { get; private set; }
    }

    public static class ActivationManager
    {
        private static bool hasRun;

        /// <summary>Called by ASP.NET before Application_Start.</summary>
        public static void Run()
        {
            if (hasRun) return;
            hasRun = true;
            // Only pre-start attributes are run here. WebActivatorEx also runs
            // PostApplicationStartMethod attributes after Application_Start, and this stub has no
            // type for them.
            foreach (var attribute in SiteAssemblies().SelectMany(a => a.GetCustomAttributes<PreApplicationStartMethodAttribute>()))
                Invoke(attribute.Type, attribute.MethodName);
            if (HostingEnvironment.IsHosted)
                HostingEnvironment.RegisterObject(new ShutdownRunner());
        }

        public static void RunShutdownMethods()
        {
            foreach (var attribute in SiteAssemblies().SelectMany(a => a.GetCustomAttributes<ApplicationShutdownMethodAttribute>()))
                Invoke(attribute.Type, attribute.MethodName);
        }

        private static void Invoke(Type type, string methodName)
        {
            type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
        }

        private static Assembly[] SiteAssemblies()
        {
            var bin = HttpRuntime.BinDirectory ?? AppDomain.CurrentDomain.BaseDirectory;
            return Directory.GetFiles(bin, "*.dll")
                .Select(f => { try { return Assembly.LoadFrom(f); } catch (Exception) { return null; } })
                .Where(a => a != null && a.GetReferencedAssemblies().Any(r => r.Name == "WebActivatorEx"))
                .ToArray();
        }

        private class ShutdownRunner : IRegisteredObject
        {
            public void Stop(bool immediate)
            {
                try { RunShutdownMethods(); }
                finally { HostingEnvironment.UnregisterObject(this); }
            }
        }
    }
}
