using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Utilities;
using System.IO;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Tasks;
using VPG = BrareTra.RALNOTEC.Tasks.PATasks.TaskParameterKeys;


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
			// PerformExport runs on a worker thread and this method always returns null; the
			// ExportFileResult and the PATaskResult built there never reach the caller.
			await Task.Factory.StartNew (() => this.PerformExport (concierge)).ConfigureAwait (false);
			return null;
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

			string outputDir = Paths.TempDir;

			string outputFile = Path.Combine (outputDir, outputFilename);

			// The fixed file name under the shared temp directory means a second export overwrites
			// the first unless a subclass changes OutputFilename.
			using (var writer = new StreamWriter (outputFile)) {
				foreach (var user in users) {
					this.Write (user, writer);
				}
				writer.Flush ();
				writer.Close ();
			}

			results.Log.Log ("Finished exporting user data.");

			PATaskResult r = new PATaskResult ();

			IPADataParameter filenameParameter = null;

			// Only FileExportDestination and TempExportDestination are handled; any other
			// destination leaves the file in the temp directory and the result has no destination
			// parameter.
			if (this._Destination is FileExportDestination) {
				FileExportDestination d = _Destination as FileExportDestination;
				// Delivery happens after the writer is closed, so the file is complete when handed
				// over.
				d.DeliverFile (outputFile);
				results.Log.Log ("File has been delivered to its destination.");

				r.ResultParameters.Add (new PADataParameter () {
					UniqueId = VPG.ExportDestination,
					Value = this._Destination.DisplayName + " (" + d.DeliverTo + ")"
				});
			} else if (this._Destination is TempExportDestination) {
				results.Log.Log ("File is prepared in a temporary location.");

				filenameParameter = new PADataParameter () {
					UniqueId = VPG.ExportDestination,
					Value = this._Destination.DisplayName
				};
				r.ResultParameters.Add (filenameParameter);

				// The temp path is recorded so the file can be found later and removed by Cleanup.
				r.ResultParameters.Add (new PADataParameter () {
					UniqueId = VPG.TempFile,
					Value = outputFile
				});
			}

			// Success is set once the file is written; it is set whether or not a destination
			// branch ran.
			r.State = PATaskResultState.Success;

			results.Log.Log (r);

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
			// Only temporary destinations are cleaned up; delivered files stay where they were
			// sent.
			if (this.Destination is TempExportDestination) {
				((TempExportDestination) this.Destination).RemoveFileFromTempDestination ();
			}
		}

		/// <summary>
		/// Writes user data to the stream writer
		/// </summary>
		protected virtual void Write (User user, StreamWriter writer) { }

		/// <summary>
		/// Gets the destinations that are valid for a given user exporter type
		/// </summary>
		public static List<PAExportDestinationType> GetValidDestinationTypes (PAUserExporterTypes exporterTypes) {
			// The exporterTypes argument is not consulted; every exporter type gets the same four
			// destinations.
			return ImportExport.ImportExportUtils.GetPAEnums<PAExportDestinationType> ().Where ((x) => {
				switch (x) {
					case PAExportDestinationType.WebDownload:
					case PAExportDestinationType.UNCPath:
					case PAExportDestinationType.SMTPTemp:
					case PAExportDestinationType.M1xEmailTemp:
						return true;
					default:
						return false;
				}
			}).ToList ();
		}
	}
}
