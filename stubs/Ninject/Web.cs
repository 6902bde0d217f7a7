// Replacement for Ninject.Web.Common and Ninject.Web.Common.WebHost (not served here): the
// bootstrapper holding the application's kernel, the request scope and the two HTTP modules.
using System;
using System.Web;
using Ninject.Syntax;

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernelInstance;

        /// <summary>The kernel built by Initialize; the same one for every Bootstrapper.</summary>
        public IKernel Kernel { get { return kernelInstance; } }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            if (kernelInstance != null)
                throw new InvalidOperationException("The bootstrapper is already initialized.");
            kernelInstance = createKernelCallback();
        }

        public void ShutDown()
        {
            if (kernelInstance == null) return;
            kernelInstance.Dispose();
            kernelInstance = null;
        }
    }

    public static class RequestScopeExtensions
    {
        /// <summary>One instance per HTTP request; outside a request, one per call.</summary>
        public static IBindingInSyntax<T> InRequestScope<T>(this IBindingInSyntax<T> syntax)
        {
            return syntax.InScope(c => HttpContext.Current);
        }
    }

    /// <summary>Disposes the request-scoped instances when the request ends.</summary>
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.EndRequest += (sender, e) => ScopeCache.Release(((HttpApplication)sender).Context);
        }

        public void Dispose() { }
    }
}

namespace Ninject.Web.Common.WebHost
{
    /// <summary>Ninject's module for injecting into other HTTP modules; no module here needs it.</summary>
    public class NinjectHttpModule : System.Web.IHttpModule
    {
        public void Init(System.Web.HttpApplication application) { }

        public void Dispose() { }
    }
}
