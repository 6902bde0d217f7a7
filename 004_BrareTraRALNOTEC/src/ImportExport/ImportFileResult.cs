using Newtonsoft.Json;
using BrareTra.RALNOTEC.Dal;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// Import-specific result type; FileImportStrategy casts results to it.
    /// </summary>
    public class ImportFileResult: PATaskResult
    {
    }
}
