using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Utilities;
using System.IO;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Tasks;


namespace BrareTra.RALNOTEC.UserImportExport {
	/// <summary>
	/// Basic user exporter
	/// </summary>
	public class BaseUserExporter : BaseUserImportExportTask, IFileExporter {
		/// <summary>
		/// Creates a new instance of BaseUserExporter
		/// </summary>
		public BaseUserExporter () : base () { }

		/// <summary>
		/// Creates a new instance of BaseUserExporter
		/// </summary>
		/// <param name="userService"></param>
		public BaseUserExporter (DataLayer.IUserService userService) : base (userService) { }

		IExportDestination _Destination;
		/// <summary>
		/// Destination for exported data
		/// </summary>
		public IExportDestination Destination {
			get { return _Destination; }
			set { _Destination = value; }
		}

		PAUserExporterTypes _UserExporterType;
		/// <summary>
		/// What type of exporter this is
		/// </summary>
		public PAUserExporterTypes UserExporterType {
			get { return _UserExporterType; }
			set { _UserExporterType = value; }
		}

		/// <summary>
		/// Exports are schedulable
		/// </summary>
		public override bool IsSchedulable { get { return true; } }

		/// <summary>
		/// PATaskClass for this exporter
		/// </summary>
		public override PATaskClass TaskClass {
			get { return PATaskClass.UserExport; }
		}

		/// <summary>
		/// Where to deliver the exported data
		/// </summary>
		public IFileExportDestination DeliverTo {
			get {
				return _Destination as IFileExportDestination;
			}
		}

		/// <summary>
		/// Validate that the exporter is valid with its destination
		/// </summary>
		/// <returns></returns>
		public override ValidateResult Validate () {
			return UserExporterService.Validate (this, this.DeliverTo, GetValidDestinationTypes (this.UserExporterType));
		}


		/// <summary>
		/// Executes the exporter
		/// </summary>
		/// <param name="concierge"></param>
		/// <returns></returns>
		public override async Task<PATaskResult> ExecuteAsync (IPATaskConcierge concierge) {
			// PerformExport writes the file on a worker thread; the destination then delivers it.
			var results = await Task.Factory.StartNew (() => this.PerformExport (concierge)).ConfigureAwait (false);
			var delivered = await this.DeliverTo.DeliverAsync (results, concierge).ConfigureAwait (false);
			if (!delivered.Success) {
				results.State = PATaskResultState.Failed;
				results.Message = delivered.ToString ();
			}
			return results;
		}

		/// <summary>
		/// Performs the export
		/// </summary>
		/// <param name="concierge"></param>
		/// <returns></returns>
		public ExportFileResult PerformExport (IPATaskConcierge concierge) {
			var results = new ExportFileResult ();
			string outputFilename = this.OutputFilename;
			var userService = this.UserService;

			// Every user is loaded in one call before any line is written, so memory grows with
			// the user count.
			var users = userService.RetrieveAll ();

			string outputDir = concierge.WorkingPath;

			string outputFile = Path.Combine (outputDir, outputFilename);

			// The fixed file name in the task's working folder means a second export there
			// overwrites the first unless a subclass changes OutputFilename.
			using (var writer = new StreamWriter (outputFile)) {
				foreach (var user in users) {
					this.Write (user, writer);
				}
				writer.Flush ();
				writer.Close ();
			}

			concierge.Logger.Event ("Finished exporting user data.");

			// The file is handed to the destination by ExecuteAsync.
			results.Deliverables = new List<string> { outputFile };
			results.State = PATaskResultState.Success;

			return results;
		}

		/// <summary>
		/// Determines the Output filename
		/// </summary>
		protected virtual string OutputFilename {
			get {
				return "BaseUserExport.txt";
			}
		}

		/// <summary>
		/// Performs cleanup of temporary files
		/// </summary>
		public void Cleanup () {
			// The written file stays in the task's working folder with the task's other files;
			// delivered files stay where they were sent.
		}

		/// <summary>
		/// Writes user data to the stream writer
		/// </summary>
		protected virtual void Write (User user, StreamWriter writer) { }

		/// <summary>
		/// Gets the destinations that are valid for a given user exporter type
		/// </summary>
		public static List<PAExportDestinationType> GetValidDestinationTypes (PAUserExporterTypes exporterTypes) {
			// The exporterTypes argument is not consulted; every exporter type gets the same three
			// destinations.
			return ImportExport.ImportExportUtils.GetPAEnums<PAExportDestinationType> ().Where ((x) => {
				switch (x) {
					case PAExportDestinationType.Download:
					case PAExportDestinationType.NetworkFolder:
					case PAExportDestinationType.Email:
						return true;
					default:
						return false;
				}
			}).ToList ();
		}
	}
}
