using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.JobExport
{
    /// <summary>
    /// Base of the job exporters: a task that writes the jobs a search finds to a destination.
    /// </summary>
    public abstract class BaseJobExportTask : PATask
    {
    }
}
