/*
 * Importer that names its source and imports a list of already collected files, with a cleanup
 * step.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    public interface IFileImporter
    {
        IFileImportSource ImportFrom { get; }

        ImportFileResult PerformImport(IPATaskConcierge concierge, List<string> collectedFiles);

        void Cleanup();
    }
}
