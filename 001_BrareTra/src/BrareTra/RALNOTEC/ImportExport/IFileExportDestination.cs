using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// A file destination can validate its own settings before any export is delivered to it.
    /// </summary>
    public interface IFileExportDestination : IExportDestination, IModelValidate
    {
        /// <summary>
        /// Delivers an already produced export result; the returned ValidateResult carries delivery
        /// failures instead of throwing.
        /// </summary>
        Task<ValidateResult> DeliverAsync(ExportFileResult results, IPATaskConcierge concierge);

        /// <summary>
        /// The adapter a report export hands its file to (FTP, SFTP), None when it has none.
        /// </summary>
        PAFileExporterType AdapterType { get; }
    }
}
