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
            // The parameterless constructor leaves this field null; nothing shown here reads it.
            this.taskService = taskService;
        }

        /// <summary>
        /// Uploaded files reach the task by other means, so collection returns a default result
        /// with no files and no errors.
        /// </summary>
        public Task<CollectResult> CollectAsync(IPATaskConcierge concierge)
        {
            return Task.FromResult(new CollectResult());
        }

        /// <summary>
        /// There are no settings to check, so validation always succeeds with no errors.
        /// </summary>
        public ValidateResult Validate()
        {
            return new ValidateResult();
        }

        private FileCopyResult CopyFile(string sourcePath, string destinationPath)
        {
            return new FileCopyResult();
        }
    }
}
