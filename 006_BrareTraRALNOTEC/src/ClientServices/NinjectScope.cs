using System;
using System.Collections.Generic;
using System.Web;
using Ninject;
using System.Web.Http.Dependencies;
using Ninject.Syntax;
using System.Runtime.CompilerServices;


namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// The root resolver is also a scope, so services resolved outside any request come straight
    /// from the kernel.
    /// </summary>
    public class NinjectResolver : NinjectScope, IDependencyResolver
    {
        private IKernel kernel;

        public NinjectResolver(IKernel kernel) : base(kernel)
        {
            this.kernel = kernel;
        }
   
        /// <summary>
        /// Web API calls BeginScope once per request and disposes the returned scope when that
        /// request ends.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public IDependencyScope BeginScope()
        {
            return new NinjectScope(kernel);
        }
    }
    /// <summary>
    /// The kernel's Web API resolver under the name the kernel's start gives it (NinjectResolver).
    /// </summary>
    public class NinjectDependencyResolver : NinjectResolver
    {
        public NinjectDependencyResolver(IKernel kernel) : base(kernel) { }
    }
    public class NinjectScope : IDependencyScope
    {
        protected IResolutionRoot resolutionRoot;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public NinjectScope(IResolutionRoot kernel) { resolutionRoot = kernel; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public object GetService(Type serviceType) { return resolutionRoot.TryGet(serviceType); }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public IEnumerable<object> GetServices(Type serviceType) { return resolutionRoot.GetAll(serviceType); }

        /// <summary>
        /// Called by Web API when the per-request scope is released. The kernel outlives the
        /// request; request-scoped instances are disposed by OnePerRequestHttpModule.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Dispose() { resolutionRoot = null; }
    }
}
