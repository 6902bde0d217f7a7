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
    }
}
