/*
 * Collects uploaded .7pa files from the directory named by the task's ImportFileLocator property
 * and copies them into the folder given by the ImportDatabaseDirectory app setting. CollectAsync
 * reads both locations, runs CopyFiles on a thread-pool thread, and turns the resulting
 * FileCopyResult into a CollectResult. Read errors become errors and archive failures become
 * warnings, each with an ActionError attachment carrying the detail. The destination paths of the
 * copies become CollectedFiles.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.XL4.Interface.Import;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <inheritdoc />
    public class FileImportSourceUpload : IFileImportSource
    {
        private readonly IPATaskService _taskService;

        /// <inheritdoc />
        public FileImportSourceUpload()
        {
        }

        /// <inheritdoc />
        public FileImportSourceUpload(IPATaskService taskService)
        {
            this._taskService = taskService;
        }

        #region ICollectSource Implementation

        /// <inheritdoc />
        public PAImportSourceType SourceType => PAImportSourceType.Upload;

        /// <inheritdoc />
        /// <exception cref="InvalidDataException"></exception>
        public async Task<CollectResult> CollectAsync(IPATaskConcierge concierge)
        {
            CollectResult result = new CollectResult();

            string openFilesDirectoryPath;
            // A false return and a null value both throw; an empty string passes here and then
            // fails the Directory.Exists check in CopyFiles.
            if (!concierge.TryGetEvaluatedTaskProperty(PATaskProperty.ImportFileLocator, out openFilesDirectoryPath)
                || openFilesDirectoryPath == null)
            {
                throw new InvalidDataException("The Collect Directory is not set;");
            }
            // Used only as the destination root, and only when at least one .7pa file is found.
            string collectDirectoryPath = ConfigurationManager.AppSettings["ImportDatabaseDirectory"];

            // Copy files
            FileCopyResult copyResult = await Task.Run(() => this.CopyFiles(openFilesDirectoryPath, collectDirectoryPath)).ConfigureAwait(false);

            // Process result
            if (copyResult.Error)
            {
                result.AddError("There was an error reading files. Please see details.");
                result.AddAttachment(new ActionError(ActionErrorType.Serious, copyResult.ErrorMessage));
            }
            else if (copyResult.ArchiveError)
            {
                // Checked only when Error is false, so a read error hides any archive error.
                result.AddWarning("There was an error archiving the original files. Please see details.");
                result.AddAttachment(new ActionError(ActionErrorType.Serious, copyResult.ArchiveErrorMessage));
            }

            // Empty is set only by CopyFiles, when the source directory exists but holds no .7pa
            // files.
            if (!copyResult.Empty)
            {
                // CollectedFiles receives the destination paths of the copies, not the original
                // upload paths.
                result.CollectedFiles = copyResult.CopiedFiles.Select(x => x.Destination).ToList();
                result.AddMessage($"{copyResult.CopiedFiles.Count()} PA35 files successfully Collected.");
            }
            else
            {
                result.AddMessage("No files were uploaded.");
            }

            return result;
        }

        /// <inheritdoc />
        public ValidateResult Validate()
        {
            return new ValidateResult();
        }

        #region Internals (IFileImportSource)

        // Copies collected files
        private FileCopyResult CopyFiles(string fullSource, string fullDestination)
        {
            FileCopyResult copyResult = new FileCopyResult();

            // Check existence
            if (!Directory.Exists(fullSource))
            {
                copyResult.Error = true;
                copyResult.ErrorMessage = "The Import directory doesn't exist.";
                return copyResult;
            }

            // Copy and Archive
            string[] paths = Directory.GetFiles(fullSource, "*.7pa");

            if (paths.Length > 0)
            {
                // Each file gets a folder named after its own file name, holding a GUID-named
                // copy: C:\in\a.7pa with destination D:\db becomes D:\db\a.7pa\<guid>.7pa. The
                // manager's result is returned unchanged.
                FileCopyResult fileCopyResult = PA5FileManager.CopyAndArchiveFiles(paths.Select(x => new FileCopyRequest(x, Path.Combine(fullDestination, Path.GetFileName(x), $"{Guid.NewGuid()}.7pa"))).ToList());
                return fileCopyResult;
            }

            copyResult.Empty = true;
            return copyResult;
        }

        #endregion

        #endregion
    }
}
