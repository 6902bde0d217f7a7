namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// Values are stored and compared as numbers, so new members go at the end to keep existing
    /// settings meaningful.
    /// </summary>
    public enum PAExportDestinationType
    {
        Download = 0,
        //web forms/browser download
        Email,
        //sends an email
        NetworkFolder,
        //exports to a folder on the server, or a UNC path to a share
        HttpUpload,
        //exports to a web-based service
        FtpUpload,
        //exports to an ftp server
    }
}
