using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// Import-specific result type; FileImportStrategy casts results to it.
    /// </summary>
    public class ImportFileResult: PATaskResult
    {
        public int FilesProcessed { get; set; }
        public int Errors { get; set; }
        public int PotentialUsers { get; set; }
        public int NewUsers { get; set; }
        public int LoadedUsers { get; set; }
        public int ChangedUsers { get; set; }
        public int SkippedUsers { get; set; }
        public int MaxUsersRecorded { get; set; }
        public string NetworkNamesUploaded { get; set; }

        /// <summary>
        /// The exception a failed import stopped on.
        /// </summary>
        public System.Exception Exception { get; set; }

        /// <summary>
        /// The result's message; set after Exception, the exception's message follows it.
        /// </summary>
        public string ResultMessage
        {
            get { return Message; }
            set { Message = Exception == null ? value : value + " " + Exception.Message; }
        }
    }
}
