/*
 * Declares a schedulable System-class task whose execution returns an already-completed Success
 * result without awaiting anything.
 */
using System.Threading.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.UserImportExport
{
	public class ActiveDirectoryCleanupTask : PATask
	{
		private readonly IUserImportExportService userImportExportService;

		public ActiveDirectoryCleanupTask() { }
		/// <summary>
		/// Chains to the parameterless constructor before storing the service, so both constructors
		/// create the same object apart from this field.
		/// </summary>
		public ActiveDirectoryCleanupTask(IUserImportExportService userImportExportService) : this()
		{
		    this.userImportExportService = userImportExportService;
		}

		public override bool IsSchedulable { get; } = true;

		public override PATaskClass TaskClass { get { return PATaskClass.System; } }

		public override Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
		{
			return Task.FromResult(new PATaskResult
				{
					State = PATaskResultState.Success
				});
		}
	}
}
