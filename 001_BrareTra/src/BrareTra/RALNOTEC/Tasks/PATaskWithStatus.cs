using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Tasks
{
    public class PATaskWithStatus
    {
        /// <summary>
        /// The stored task and its latest run; both stay null without a source.
        /// </summary>
        public PATaskWithStatus(PATaskDefinitionWithStatus source)
        {
            if (source == null)
                return;
            Task = PATaskService.FromDefinition(source.Definition);
            Status = source.Status;
        }

        public PATaskStatus Status { get; set; }

        public PATask Task { get; set; }
    }
}
