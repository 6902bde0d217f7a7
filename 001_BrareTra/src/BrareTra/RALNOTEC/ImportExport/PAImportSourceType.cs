namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// Members after CustomService take implicit values 1 to 4; inserting one shifts every later
    /// stored value.
    /// </summary>
    public enum PAImportSourceType
    {
        CustomService = 0,
        Upload,
        //upload and import from web forms/browser
        NetworkFolder,
        //select/collect from a folder on the server, or a UNC path to a share
        HttpDownload,
        //collect from a web-based service
        FtpDownload, //import from an ftp server
        FolderMonitor //a folder watched for new files (no source of this program is one)
    }
}
