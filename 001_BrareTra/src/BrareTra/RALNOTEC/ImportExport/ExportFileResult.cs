using BrareTra.RALNOTEC.Tasks;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.ImportExport
{
    public class ExportFileResult : PATaskResult
    {
        /// <summary>
        /// Full paths of the exported files. DeliverAsync implementations read the first entry.
        /// </summary>
        public List<string> Deliverables { get; set; }

        /// <summary>
        /// The number of jobs the export read.
        /// </summary>
        public int TotalJobs { get; set; }

        /// <summary>
        /// The export's result state (State).
        /// </summary>
        public PATaskResultState TaskResultState { get { return State; } set { State = value; } }

        /// <summary>
        /// The results a destination delivers: this export's own.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public IEnumerable<ExportFileResult> Results => new[] { this };

        /// <summary>
        /// The exported files; none when nothing was exported.
        /// </summary>
        public IEnumerable<string> GetExportFiles() => Deliverables ?? new List<string>();

        /// <summary>
        /// When the export was made (UTC).
        /// </summary>
        public System.DateTime CreatedOn { get; set; }

        /// <summary>
        /// The parameters a report export was built with.
        /// </summary>
        public List<RALNOTEC.Models.ReportParameter> Parameters { get; set; }

        /// <summary>
        /// The address the exported file was stored at by its adapter (FTP); null when none stored it.
        /// </summary>
        public string ExportedFile { get; set; }
    }
}
