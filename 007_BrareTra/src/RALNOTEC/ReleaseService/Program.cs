/*
 * Entry point that registers a process-wide unhandled-exception handler and then gives one
 * ReleaseService instance to the Windows service control manager.
 */
using System;
using System.ServiceProcess;

namespace BrareTra.RALNOTEC.ReleaseService
{


    static class Program
    {
        static void Main()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            
            var ServicesToRun = new ServiceBase[]
            {
                new ReleaseService()
            };
            // Blocks until the service has stopped.
            ServiceBase.Run(ServicesToRun);
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {

        }
    }
}
