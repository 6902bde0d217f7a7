using System;
using System.IO;
using System.Net;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// The adapter a report export hands its file to.
    /// </summary>
    public enum PAFileExporterType
    {
        None = 0,
        FTP,
        SFTP
    }

    /// <summary>
    /// A destination on an FTP server: the address files go to (the file's name appended when
    /// AppendFilename) and the account they are stored as.
    /// </summary>
    public interface IFtpDestination : IFileExportDestination
    {
        string Url { get; }
        string Username { get; }
        string Password { get; }
        bool AppendFilename { get; }
    }

    /// <summary>
    /// A destination on an SFTP server.
    /// </summary>
    public interface ISFtpDestination : IFtpDestination
    {
    }

    /// <summary>
    /// Stores an export's file on an FTP server.
    /// </summary>
    public static class FtpAdapter
    {
        /// <summary>
        /// Uploads the stream (STOR) under its file's name, or "report" with the extension of its
        /// content type; answers the address it was stored at. A destination that does not
        /// validate is refused.
        /// </summary>
        public static string File(Stream stream, IFtpDestination destination, string contentType)
        {
            var valid = destination.Validate();
            if (!valid.Success)
                throw new Models.ValidationException(valid.Message);

            var name = Path.GetFileName((stream as FileStream)?.Name) ?? "report" + (contentType == "application/pdf" ? ".pdf" : contentType == "application/zip" ? ".zip" : "");
            var address = new Uri(destination.AppendFilename ? destination.Url + name : destination.Url, UriKind.Absolute);
            using (var client = new WebClient { Credentials = new NetworkCredential(destination.Username, destination.Password) })
            using (var content = new MemoryStream())
            {
                stream.CopyTo(content);
                client.UploadData(address, WebRequestMethods.Ftp.UploadFile, content.ToArray());
            }
            return address.ToString();
        }
    }

    /// <summary>
    /// Stores an export's file on an SFTP server: that needs an SSH client, which no part holds, so
    /// it refuses.
    /// </summary>
    public static class SFtpAdapter
    {
        public static string File(Stream stream, ISFtpDestination destination, string contentType)
        {
            throw new NotSupportedException("SFTP delivery needs an SSH client, which this program does not have.");
        }
    }
}
