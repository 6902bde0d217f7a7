/*
 * Registers the task runner as a Windows service. The service runs under the built-in
 * NetworkService account, so no user name or password is stored, and it starts automatically.
 */
using System.Collections.Generic;
using System.Configuration.Install;
using System.ServiceProcess;

namespace BrareTra.RALNOTEC.TaskRunnerService
{
	/// <summary>
	/// RunInstaller(true) lets installation tools find and run this installer from the assembly.
	/// </summary>
	[System.ComponentModel.RunInstaller(true)]
	public class ProjectInstaller: Installer
	{
		private System.ComponentModel.IContainer components;

		public ProjectInstaller()
		{
			InitializeComponent();
		}

		#region Embedded members

		#region Variables (private)
		private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller;
		/// <summary>
		/// Uses the same name constant as TaskRunnerService.ServiceName, so the installed service
		/// and the running service agree.
		/// </summary>
		private System.ServiceProcess.ServiceInstaller serviceInstaller;
		#endregion

		#region Methods and Functions (protected & private)
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.serviceProcessInstaller = new ServiceProcessInstaller();
			this.serviceProcessInstaller.Username = null;
			this.serviceProcessInstaller.Account = ServiceAccount.NetworkService;
			this.serviceProcessInstaller.Password = null;
			this.serviceInstaller = new ServiceInstaller();
			this.serviceInstaller.Description = Common.Constants.TaskRunnerServiceDescription;
			this.serviceInstaller.DisplayName = Common.Constants.TaskRunnerServiceName;
			this.serviceInstaller.ServiceName = Common.Constants.TaskRunnerServiceName;
			this.serviceInstaller.StartType = ServiceStartMode.Automatic;
			// 
			// ProjectInstaller
			// 
			this.Installers.AddRange(new Installer[] { serviceProcessInstaller, serviceInstaller });
		}
		#endregion
		#endregion

		#endregion

	}
}
