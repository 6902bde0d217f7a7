using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// Represents a source used to find, download, extract and import widely compatible separated value
    /// data files sitting in an accessible network folder (using UNC paths).
    /// </summary>
    /// <remarks>
    /// More than one file type may be extracted from an archive and imported in an iteration
    /// of a collect task.
    /// </remarks>
    public class FileImportSourceNetworkFolder : IFileImportSource
    {

        private string password;

        private string uncPath;

        private string username;

        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }

        public PAImportSourceType SourceType
        {
            get
            {
                return PAImportSourceType.NetworkFolder;
            }
        }

        public string UNCPath
        {
            get
            {
                return this.uncPath;
            }
            set
            {
                this.uncPath = value;
            }
        }

        public string Username
        {
            get
            {
                return this.username;
            }
            set
            {
                this.username = value;
            }
        }

        public async Task<CollectResult> CollectAsync(IPATaskConcierge concierge)
        {
            var collectResult = new CollectResult { CollectedFiles = new List<string>() };
            // The folder is read with the rights of the process running the task (a mounted share
            // or a local folder); an unreachable folder is reported as an error in the result.
            if (string.IsNullOrEmpty(this.UNCPath) || !Directory.Exists(this.UNCPath))
            {
                collectResult.AddError("The folder " + this.UNCPath + " cannot be reached.", "UNCPath");
                return collectResult;
            }
            // Files are copied into the task's working folder, so the import reads local copies.
            foreach (var remoteFile in Directory.GetFiles(this.UNCPath))
            {
                var localFile = Path.Combine(concierge.WorkingPath, Path.GetFileName(remoteFile));
                using (var source = File.OpenRead(remoteFile))
                using (var target = File.Create(localFile))
                    await source.CopyToAsync(target).ConfigureAwait(false);
                collectResult.CollectedFiles.Add(localFile);
            }
            return collectResult;
        }

        public ValidateResult Validate()
        {
            var validateResult = new ValidateResult();
            if (string.IsNullOrEmpty(this.UNCPath))
            {
                validateResult.AddError("A folder path is required.", "UNCPath");
            }
            // An empty path also gets the unavailable error next to the required error.
            if (string.IsNullOrEmpty(this.UNCPath) || !Directory.Exists(this.UNCPath))
            {
                validateResult.AddError("The folder cannot be reached.", "UNCPath");
            }
            return validateResult;
        }
    }
}
