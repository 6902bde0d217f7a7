/*
 * Builds an empty view model for the chosen kind of export destination, one class per
 * PAExportDestinationType value.
 */
using System;
using BrareTra.RALNOTEC.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    /// <summary>
    /// An empty form of a kind of export destination.
    /// </summary>
    public class ExportDestinationViewModelFactory
    {
        public BaseExportDestinationViewModel Create(PAExportDestinationType type)
        {
            switch (type)
            {
                case PAExportDestinationType.Email:
                    return new FileExportDestinationEmailViewModel();
                case PAExportDestinationType.NetworkFolder:
                    return new FileExportDestinationNetworkFolderViewModel();
                case PAExportDestinationType.FtpUpload:
                    return new FileExportDestinationFtpUploadViewModel();
                case PAExportDestinationType.HttpUpload:
                    return new FileExportDestinationHttpUploadViewModel();
                case PAExportDestinationType.Download:
                    return new FileExportDestinationDownloadViewModel();
                default:
                    // Any type without a case, including a value cast from an unlisted number,
                    // throws, so a new destination type needs its own case here.
                    throw new ArgumentOutOfRangeException("type");
            }
        }
    }
}
