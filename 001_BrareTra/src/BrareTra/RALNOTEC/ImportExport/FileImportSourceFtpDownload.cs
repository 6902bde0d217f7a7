using System.Collections.Generic;
using AutoMapper;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// Represents a source used to find, download, extract and import widely compatible separated value
    /// data files located by the specified ftp URL.
    /// </summary>
    /// <remarks>
    /// More than one file type may be extracted from an archive and imported in an iteration
    /// of a collect task.
    /// </remarks>
    public class FileImportSourceFtpDownload : FileImportSourceWebClientDownload
    {
        public override PAImportSourceType SourceType
        {
            get
            {
                // Identifies this source as FTP download, which sets it apart from HTTP download
                // sharing the same base class.
                return PAImportSourceType.FtpDownload;
            }
        }

        /// <summary>
        /// Only these URL schemes are accepted for this source; a new list is built on every read,
        /// so callers may change it without effect on the source.
        /// </summary>
        public override List<string> ValidSchemes
        {
            get
            {
                return new List<string>()
                {
                    "ftp",
                    "ftps"
                };
            }
        }

        public FileImportSourceFtpDownload()
        {
        }
    }
}
