using System.Collections.Generic;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.XL4.Interface.Import;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <inheritdoc />
    public class FileImportSourceHttpDownload : FileImportSourceWebClientDownload
    {
        /// <inheritdoc />
        public override PAImportSourceType SourceType => PAImportSourceType.Http;

        /// <inheritdoc />
        public override List<string> ValidSchemes => new List<string>() { "http", "https" };
    }
}
