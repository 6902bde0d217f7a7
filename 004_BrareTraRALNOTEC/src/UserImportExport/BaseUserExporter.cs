/*
 * Provides a schedulable user-export task that, when given a concierge, calls PerformExport and
 * copies the returned email subject into a Finished result. Every path reports Finished with a
 * null Result and Error, including a null concierge. The static GetValidDestinationTypes maps an
 * exporter type to its allowed destinations.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.UserImportExport
{
	public class BaseUserExporter : BaseUserImportExportTask, IFileExporter
	{
		private IUserService userService;

		public BaseUserExporter()
		{
		}

		public BaseUserExporter(IUserService userService)
		{
			this.userService = userService;
		}

		public IExportDestination Destination { get; set; }


		public PAUserExporterTypes UserExporterType { get; set; }

		public override bool IsSchedulable { get; } = true;
		public override PATaskClass TaskClass { get; }


		public IFileExportDestination DeliverTo { get; }

		public override ValidateResult Validate()
		{
			return new ValidateResult { ValidationPassed = true };
		}


		/// <summary>
		/// It is async but awaits nothing, so it runs to completion on the caller's thread and
		/// hands back an already-completed task.
		/// </summary>
		public override async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
		{
			if (concierge != null)
			{
				var fileOrEmailResult = PerformExport(concierge);

				if (fileOrEmailResult != null)
				{
					return new PATaskResult
					{
						State = PATaskResultState.Finished,
						Result = null,
						Error = null,

						EmailSubject = fileOrEmailResult.EmailSubject,
					};
				}

				return new PATaskResult
				{
					State = PATaskResultState.Finished,
					Result = null,
					Error = null
				};
			}

			return new PATaskResult
			{
				State = PATaskResultState.Finished,
				Result = null,
				Error = null
			};
		}

		public ExportFileResult PerformExport(IPATaskConcierge concierge)
		{
			return new ExportFileResult();
		}

		protected virtual string OutputFilename { get; }

		public void Cleanup()
		{
		}

		protected virtual void Write(User user, StreamWriter writer)
		{
			
		}

		public static List<PAExportDestinationType> GetValidDestinationTypes(PAUserExporterTypes exporterTypes)
		{
			switch (exporterTypes)
			{
				case PAUserExporterTypes.ZalnoBexCSV:
					// Builds a temporary exporter only to read its ValidDestinationTypes, then
					// copies them into a new list the caller can change.
					return new ZalnoBexUserExporter().ValidDestinationTypes.ToList();

				default:
					return new List<PAExportDestinationType> { PAExportDestinationType.Download };
			}
		}
	}
}
