/*
 * Contract for an import source: it can be validated and reports its PAImportSourceType kind.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ImportExport
{
    public interface IImportSource : IModelValidate
    {
        PAImportSourceType SourceType { get; }
    }
}
