/*
 * Abstract base for export destinations that deliver exported files. It keeps the settings service
 * passed in by subclasses, plus a custom file name and file options that callers set. Subclasses
 * supply the delivery step, the destination type and validation.
 */
namespace BrareTra.RALNOTEC.ImportExport
{
    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Tasks;
    using System.IO;
    using System.IO.Compression;
    using System.Threading.Tasks;

    public abstract class BaseFileExportDestination : IFileExportDestination, IExportDestination, IModelValidate
    {
        /// <summary>
        /// Receives the export results and the task concierge, and reports the outcome as a
        /// ValidateResult.
        /// </summary>
        public abstract System.Threading.Tasks.Task<BrareTra.RALNOTEC.Models.ValidateResult> DeliverAsync(ExportFileResult results, BrareTra.RALNOTEC.Tasks.IPATaskConcierge concierge);

        public abstract PAExportDestinationType DestinationType { get; }

        private string customFilename;

        private ExportFileOptions fileOptions;

        public abstract BrareTra.RALNOTEC.Models.ValidateResult Validate();

        private readonly BrareTra.RALNOTEC.DataLayer.ISettingsRetrieveService settingsService;

        /// <summary>
        /// Protected, so only subclasses can create an instance and supply the settings service.
        /// </summary>
        protected BaseFileExportDestination(BrareTra.RALNOTEC.DataLayer.ISettingsRetrieveService settingsService) { this.settingsService = settingsService; }

        public string CustomFilename { get { return customFilename; } set { customFilename = value; } }

        public ExportFileOptions FileOptions { get { return fileOptions; } set { fileOptions = value; } }
    }

}
