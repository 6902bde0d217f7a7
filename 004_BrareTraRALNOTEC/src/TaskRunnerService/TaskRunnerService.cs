/*
 * Windows service hosting a PATaskRunner. OnStart sets up logging and language resources, then
 * creates and starts the runner, while OnStop stops it and clears the reference. A startup failure
 * is logged as fatal and the service stops itself.
 */
using System;
using System.Data.SqlClient;
using System.ServiceProcess;
using BrareTra.RALNOTEC.TaskRunner;

namespace BrareTra.RALNOTEC.TaskRunnerService
{
	public class TaskRunnerService: ServiceBase
	{
		private NLog.Logger logger;
		private TaskRunner.PATaskRunner taskRunner;
		private System.ComponentModel.IContainer components;

		public TaskRunnerService()
		{
			this.logger = NLog.LogManager.GetCurrentClassLogger();
			InitializeComponent();
		}

		/// <summary>
		/// Calls to this method compile only in DEBUG builds.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		private void WaitForDebugger()
		{
			System.Diagnostics.Debugger.Launch();
		}

		protected override void OnStart(string[] args)
		{
			Common.NLogCommonHelper.InitializeLogging(NLogHelper.GetLogFileDirectory(), null);

			BrareTra.Common.PALangResourceLocator.Start();

			this.logger.Info("loading TaskRunner assembly");

			try
			{
				taskRunner = new TaskRunner.PATaskRunner();
				taskRunner.Start();
			}
			catch (Exception ex)
			{
				this.logger.Fatal(ex, "Failed to start");
				// Stop triggers OnStop. If the constructor threw, taskRunner is null and is
				// skipped; if Start threw, Stop is still called on the runner.
				Stop();
			}
		}

		protected override void OnStop()
		{
			this.logger.Info(Common.Constants.TaskRunnerServiceName + " stopped.");
			if (taskRunner != null)
			{
				taskRunner.Stop();
				taskRunner = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.ServiceName = Common.Constants.TaskRunnerServiceName;
		}
		#endregion
	}
}
