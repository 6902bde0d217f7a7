/*
 * Exporter that builds an export file result and names its delivery destination.
 */
using BrareTra.RALNOTEC.Tasks;
namespace BrareTra.RALNOTEC.ImportExport
{
    public interface IFileExporter
    {
        IFileExportDestination DeliverTo { get; }

        ExportFileResult PerformExport(IPATaskConcierge concierge);

        void Cleanup();
    }
}
