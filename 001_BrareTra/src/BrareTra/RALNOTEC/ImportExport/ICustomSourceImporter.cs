/*
 * Import contract: PerformImport takes a task concierge, and Cleanup takes nothing.
 */
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    public interface ICustomSourceImporter
    {
        PATaskResult PerformImport(IPATaskConcierge concierge);

        void Cleanup();
    }
}
