/*
 * Entry point running one TaskRunnerService as a Windows service.
 */
using System.ServiceProcess;
using System;

namespace BrareTra.RALNOTEC.TaskRunnerService
{
	internal abstract class Program
	{
		private static void Main()
		{
			AppDomain.CurrentDomain.UnhandledException += (sender, args) => { };
			var taskRunnerService = new TaskRunnerService();
			// Blocks until the service is stopped.
			ServiceBase.Run(taskRunnerService);
		}
	}
}
