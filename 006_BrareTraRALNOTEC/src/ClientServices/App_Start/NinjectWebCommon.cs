/*
 * Builds and tears down the dependency-injection container for the Web API client services.
 * WebActivatorEx calls Start before the application starts. Start registers the per-request and
 * Ninject HTTP modules, then hands CreateKernel to the Bootstrapper; Stop is called at shutdown.
 * CreateKernel binds the data-layer factories and the services either as singletons or as
 * per-request instances. It then makes the same kernel both Web API's dependency resolver and the
 * core-services locator, so controllers and info endpoints resolve from one container.
 */
[assembly: WebActivatorEx.PreApplicationStartMethod(typeof(BrareTra.RALNOTEC.ClientServices.App_Start.NinjectWebCommon), "Start")]
[assembly: WebActivatorEx.ApplicationShutdownMethod(typeof(BrareTra.RALNOTEC.ClientServices.App_Start.NinjectWebCommon), "Stop")]

namespace BrareTra.RALNOTEC.ClientServices.App_Start
{
    using System;
    using System.Web;
    using System.Web.Http;

    using Microsoft.Web.Infrastructure.DynamicModuleHelper;

    using Ninject;
    using Ninject.Web.Common;
    using Ninject.Web.Common.WebHost;
    using Ninject.Modules;

    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.ClientServices;
    using AutoMapper;
    using BrareTra.RALNOTEC.Common;
    using NLog;
    using BrareTra.RALNOTEC;
    using BrareTra.RALNOTEC.PerformanceMetrics;
    using BrareTra.RALNOTEC.Rules;
    using BrareTra.Common.DataLayer;

    /// <summary>
    /// Holds only static members and is abstract, so it is never instantiated; WebActivatorEx
    /// reaches it through the two attributes above.
    /// </summary>
    public abstract class NinjectWebCommon
    {
        /// <summary>
        /// This one Bootstrapper holds the kernel between Start and Stop, so Initialize and
        /// ShutDown act on the same container.
        /// </summary>
        private static readonly Bootstrapper bootstrapper = new Bootstrapper();

        /// <summary>
        /// Starts the application
        /// </summary>
        public static void Start() 
        {
            // Both modules are registered before the kernel is built. OnePerRequestHttpModule ends
            // request-scoped objects when each request finishes, and the InRequestScope bindings
            // below rely on it.
            DynamicModuleUtility.RegisterModule(typeof(OnePerRequestHttpModule));
            DynamicModuleUtility.RegisterModule(typeof(NinjectHttpModule));
            bootstrapper.Initialize(CreateKernel);
        }
        
        /// <summary>
        /// Stops the application.
        /// </summary>
        public static void Stop()
        {
            bootstrapper.ShutDown();
        }
        
        /// <summary>
        /// Creates the kernel that will manage your application.
        /// </summary>
        /// <returns>The created kernel.</returns>
        private static IKernel CreateKernel()
        {
            var kernel = new StandardKernel();
            try
            {
                // Binds a factory that returns the kernel held by a Bootstrapper, so a consumer
                // can get the kernel when it needs it instead of at construction.
                kernel.Bind<Func<IKernel>>().ToMethod(ctx => () => new Bootstrapper().Kernel);

                // The data layer: units of work and repositories.
                kernel.Bind<IUnitOfWorkFactory>().To<UnitOfWorkFactory>().InSingletonScope();
                // Singleton scope: one instance is shared by every request and lives until the
                // kernel is disposed.
                kernel.Bind<IRepositoryFactory>().To<RepositoryFactory>().InSingletonScope();

                // The services the controllers' constructors take, one per request.
                kernel.Bind<IRuleService>().To<RuleService>().InRequestScope();
                // Request scope: each HTTP request gets its own instance, shared by everything
                // resolved within that request and released when the request ends.
                kernel.Bind<IUserService>().To<UserService>().InRequestScope();
                kernel.Bind<ISettingsRetrieveService>().To<SettingsRetrieveService>().InRequestScope();
                kernel.Bind<ISettingsService>().To<SettingsService>().InRequestScope();
                kernel.Bind<IComputerService>().To<ComputerService>().InRequestScope();
                kernel.Bind<IJobService>().To<JobService>().InRequestScope();
                kernel.Bind<IPrinterService>().To<PrinterService>().InRequestScope();
                kernel.Bind<IQueueService>().To<QueueService>().InRequestScope();
                kernel.Bind<Secure.ISecureService>().To<Secure.SecureService>().InRequestScope();
                kernel.Bind<Secure.IReleaseService>().To<Secure.ReleaseService>().InRequestScope();
                // Unlike the other Secure services, the notifier is a singleton, so one instance
                // serves all requests.
                kernel.Bind<Secure.INotifySecureService>().To<Secure.WinEventNotifySecureService>().InSingletonScope();
                kernel.Bind<IWebApiServiceFactory>().To<WebApiServiceFactory>().InSingletonScope();
                kernel.Bind<ICustomFieldService>().To<CustomFieldService>().InRequestScope();
                kernel.Bind<IPaperSizeService>().To<PaperSizeService>().InRequestScope();
                kernel.Bind<IGroupService>().To<GroupService>().InRequestScope();
                kernel.Bind<IEmbeddedService>().To<EmbeddedService>().InRequestScope();
                kernel.Bind<ICopierService>().To<CopierService>().InRequestScope();
                kernel.Bind<IApiServerService>().To<ApiServerService>().InRequestScope();
                // The metrics writer and reader are singletons, so every request writes to and
                // reads from the same instances.
                kernel.Bind<IPAPerformanceMetricsWriter>().To<PerformanceCounterMetricsWriter>().InSingletonScope();
                kernel.Bind<IPAPerformanceMetricsReader>().To<PerformanceCounterMetricsReader>().InSingletonScope();
            }
            catch 
            {
                // If any binding throws, the half-built kernel is disposed before the exception is
                // rethrown, so Start fails without leaving a live kernel.
                kernel.Dispose();
                throw;
            }
            
            // The resolver is set when the kernel is built, so Web API builds its controllers
            // through this kernel from the first request.
            GlobalConfiguration.Configuration.DependencyResolver = new NinjectDependencyResolver(kernel);
            // The info endpoints locate the server's core services through it.
            Server.Core.Services.CoreServices.Services = kernel;
            return kernel;
        }
    }
}
