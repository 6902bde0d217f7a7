using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using AutoMapper;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// Represents a source used to find, extract and import widely compatible separated value
    /// data files previously upload by the client.
    /// </summary>
    /// <remarks>
    /// More than one file type may be extracted from an archive and imported in an iteration
    /// of a collect task.
    /// </remarks>
    public class FileImportSourceUpload : IFileImportSource
    {

        private readonly IPATaskService taskService;

        public PAImportSourceType SourceType
        {
            get
            {
                return PAImportSourceType.Upload;
            }
        }

        /// <summary>
        /// Initializes a new instance of the FileImportSourceUpload class.
        /// </summary>
        public FileImportSourceUpload()
        {
        }

        /// <summary>
        /// Initializes a new instance of the FileImportSourceUpload class.
        /// </summary>
        /// <param name="taskService">The task service.</param>
        public FileImportSourceUpload(IPATaskService taskService)
        {
            // The parameterless constructor (a task read back) leaves this null: CollectAsync makes its own.
            this.taskService = taskService;
        }

        /// <summary>
        /// The files uploaded for the task (the site's BaseTaskController leaves them in its upload
        /// folder) are moved into the run's working folder; no upload is an error.
        /// </summary>
        public Task<CollectResult> CollectAsync(IPATaskConcierge concierge)
        {
            var collectResult = new CollectResult { CollectedFiles = new List<string>() };
            int taskId = (this.taskService ?? new PATaskService()).GetStatusById(concierge.TaskStatusId).TaskId ?? 0;
            string folder = UploadFolder(Path.GetDirectoryName(concierge.DataPath), taskId);
            if (!Directory.Exists(folder) || Directory.GetFiles(folder).Length == 0)
            {
                collectResult.AddError("No file was uploaded.", "Upload");
                return Task.FromResult(collectResult);
            }
            foreach (var uploaded in Directory.GetFiles(folder))
            {
                var localFile = Path.Combine(concierge.WorkingPath, Path.GetFileName(uploaded));
                if (CopyFile(uploaded, localFile).Success)
                    collectResult.CollectedFiles.Add(localFile);
            }
            return Task.FromResult(collectResult);
        }

        /// <summary>
        /// Where the site leaves a task's uploads: beside the runs' data folders (the task
        /// settings' PayloadDirectoryPath), in Upload\&lt;task id&gt;.
        /// </summary>
        public static string UploadFolder(string payloadDirectoryPath, int taskId)
        {
            return Path.Combine(payloadDirectoryPath, "Upload", taskId.ToString());
        }

        /// <summary>
        /// There are no settings to check, so validation always succeeds with no errors.
        /// </summary>
        public ValidateResult Validate()
        {
            return new ValidateResult();
        }

        /// <summary>
        /// Moves an uploaded file, so that the next run imports only new uploads.
        /// </summary>
        private FileCopyResult CopyFile(string sourcePath, string destinationPath)
        {
            File.Copy(sourcePath, destinationPath, true);
            File.Delete(sourcePath);
            return new FileCopyResult { CopiedFiles = new List<string> { destinationPath } };
        }
    }
}
