using System.Collections.Generic;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.XL4.Interface.Import;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <inheritdoc />
    public class FileImportSourceFtpDownload : FileImportSourceWebClientDownload
    {
        /// <inheritdoc />
        public override PAImportSourceType SourceType => PAImportSourceType.Ftp;

        /// <inheritdoc />
        public override List<string> ValidSchemes => new List<string>() { "ftp" };
    }
}
