using System;
using System.Web;

using Microsoft.Web.Infrastructure.DynamicModuleHelper;

using Ninject;
using Ninject.Web.Common;
using Ninject.Web.Common.WebHost;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Web.NinjectPA;

[assembly: WebActivatorEx.PreApplicationStartMethod(typeof(BrareTra.RALNOTEC.Web.App_Start.NinjectWebCommon), "Start")]
[assembly: WebActivatorEx.ApplicationShutdownMethodAttribute(typeof(BrareTra.RALNOTEC.Web.App_Start.NinjectWebCommon), "Stop")]

namespace BrareTra.RALNOTEC.Web.App_Start
{
    /// <summary>
    /// The method is created based on the ninject installation instruction provided in the following page:
    /// https://github.com/ninject/ninject.web.mvc/wiki/MVC3
    /// 
    /// Basically it sets up things for dependence injection.
    /// </summary>
    public abstract class NinjectWebCommon 
    {
        private static readonly Bootstrapper bootstrapper = new Bootstrapper();
		private static NinjectWebCommon instance = null;

        /// <summary>
        /// The application's kernel.
        /// </summary>
        public static IKernel Kernel
        {
            get { return bootstrapper.Kernel; }
        }

        /// <summary>
        /// Starts the application
        /// </summary>
        public static void Start() 
        {
			// These modules must be registered before the bootstrapper starts so per-request
			// objects are released at the end of each request.
			DynamicModuleUtility.RegisterModule(typeof(OnePerRequestHttpModule));
			DynamicModuleUtility.RegisterModule(typeof(NinjectHttpModule));

			// This is called when the application is starting.  
			// We call anything that needs ninject here first.
			bootstrapper.Initialize(CreateKernel);
		}

        /// <summary>
        /// Stops the application.
        /// </summary>
        public static void Stop()
        {
            //nothing here.
        }

        /// <summary>
        /// Creates the kernel that will manage your application.
        /// </summary>
        /// <returns>The created kernel.</returns>
        private static IKernel CreateKernel()
        {
            // Returns the kernel the bootstrapper uses to resolve controllers and their services.
            IKernel kernel = new StandardKernel();
            
			try
            {
				// Code that asks for a Func<IKernel> gets the kernel held by the bootstrapper,
				// found through a new Bootstrapper instance.
				kernel.Bind<Func<IKernel>>().ToMethod(ctx => () => new Bootstrapper().Kernel);

				RegisterServices(kernel);
			}
			catch 
            {
                kernel.Dispose();
                throw;
            }

            return kernel;
        }

        /// <summary>
        /// Loads the application's modules and services.
        /// </summary>
        /// <param name="kernel">The kernel.</param>
        private static void RegisterServices(IKernel kernel)
        {
			// The data layer, business services and scheduler modules are loaded in this order,
			// before the direct bindings below.
			new PADataLayerNinjectModule().LoadPADataLayerModule(kernel, null);
			new PABusinessServicesNinjectModule().LoadPABusinessServicesModule(kernel, null);
			new PASchedulerServiceNinjectModule().LoadPASchedulerServiceModule(kernel, null);

        }
    }
}
