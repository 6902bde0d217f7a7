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

    /// <summary>
    /// Started by WebActivatorEx before the application starts and stopped at shutdown; it builds
    /// the Ninject kernel used by Web API.
    /// </summary>
    public abstract class NinjectWebCommon
    {
        private static readonly Bootstrapper bootstrapper = new Bootstrapper();

        /// <summary>
        /// Starts the application
        /// </summary>
        public static void Start() 
        {
            // Both HTTP modules must be registered before the bootstrapper starts so that
            // InRequestScope objects are disposed at the end of each request.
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
                // Each call to this factory creates a new Bootstrapper and returns its Kernel.
                kernel.Bind<Func<IKernel>>().ToMethod(ctx => () => new Bootstrapper().Kernel);

                kernel.Bind<IBLPModule>().To<BLPModule>();
                // One binding serves three interfaces with UserService in the default transient
                // scope, unlike the request-scoped IUserService below.
                kernel.Bind<IAdministratorService, IDevicesService, IGroupService>().To<UserService>();
                kernel.Bind<ISystemRequirementsService>().To<SystemRequirementsService>();
                kernel.Bind<IServicesService>().To<ServicesService>();
                kernel.Bind<IDatabaseService>().To<DatabaseService>();

                kernel.Bind<IAutoMapper>().To<AutoMapperImpl>().InSingletonScope();
                kernel.Bind<ILogExceptionYok>().To<LogExceptionService>().InRequestScope();
                // The connection string is read once, when the kernel is built, so a configuration
                // change needs an application restart.
                kernel.Bind<IApiDataContext>().To<ApiDataContext>().WithConstructorArgument("connValue", ConfigUtility.GetConfigurationValue("ConnectionString"));
                kernel.Bind<AutoMapper.Mapper>().ToSelf().InRequestScope();
                kernel.Bind<IUnitOfWork>().To<UnitOfWork>().InRequestScope();

                kernel.Bind<IUserService>().To<UserService>().InRequestScope();
                kernel.Bind<IClientServicesService>().To<ClientServicesService>().InRequestScope();
                kernel.Bind<ISettingsRetrieveService>().To<SettingsRetrieveService>().InRequestScope();
                kernel.Bind<IQueuingService>().To<QueuingService>().InRequestScope();
                kernel.Bind<IWorkstationService>().To<WorkstationService>().InRequestScope();
                kernel.Bind<ILicensingService>().To<LicensingService>().InRequestScope();
                kernel.Bind<IFilteringService>().To<FilteringService>().InRequestScope();
                kernel.Bind<IRequestRelayService>().To<RequestRelayService>().InRequestScope();
                kernel.Bind<IPrintService>().To<PrintService>().InRequestScope();
                kernel.Bind<IPrintControlService>().To<PrintControlService>().InRequestScope();
                kernel.Bind<IProfilesService>().To<ProfilesService>().InRequestScope();
                kernel.Bind<IPinCodeService>().To<PinCodeService>().InRequestScope();
                kernel.Bind<ISystemAdministratorService>().To<SystemAdministratorService>().InRequestScope();
                kernel.Bind<ISmartCardImportTask>().To<SmartCardImportTask>().InRequestScope();

                // The card cache is a singleton and so lives across requests, while the services
                // around it are per request.
                kernel.Bind<ISmartCardCache>().To<SmartCardCache>().InSingletonScope();                
            }
            catch 
            {
                // The partly built kernel is disposed before the error is rethrown, so a failed
                // start leaves no kernel behind.
                kernel.Dispose();
                throw;
            }
            
            // The resolver is set before the modules load, so anything resolved through Web API
            // during loading already uses this kernel.
            GlobalConfiguration.Configuration.DependencyResolver = new NinjectDependencyResolver(kernel);
            // Only the ClientServices flag is on, so the loader is told this host runs client
            // services alone.
            BLPModuleLoader.Load(new BLPModuleLoadSettings()
            {
                AdminInterface = false,
                AuthorityConnection = false,
                ClientServices = true,
                DriverTasks = false,
                LicenseServer = false,
                NINJECT_KERNEL = kernel,
                WebService = false,
                WindowsService = false
            });

            return kernel;
        }
    }
}
